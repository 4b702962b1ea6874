/*
 * Camera effect contract: activity check, start with an intensity, late update.
 */
using UnityEngine;

public interface CameraEffectInterface
{
	bool IsEffectActive();
	void OnEnter(float intensity);
	void EffectLateUpdate();
}

/*
 * Single callback signalling that tuning values are ready.
 */
using UnityEngine;

public interface ITunable
{
	void TuningValueReady();
}

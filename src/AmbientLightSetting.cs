/*
 * Applies the configured ambient colour to the scene's render settings when play starts.
 */
using UnityEngine;

public class AmbientLightSetting : MonoBehaviour 
{
	public Color envAmbientLight;
	
	// Use this for initialization
	private void Start () 
	{
		if(Application.isPlaying)
			RenderSettings.ambientLight = envAmbientLight;
	}
}

/*
 * Holds one environment's fog, ambient light, skybox, far clip and path horizon settings, and
 * applies them when that environment becomes current. ApplySettings acts only in play mode. Fog
 * on/off, skybox, far clip and horizon change at once. Fog values and ambient light are blended
 * over interpolationTime by coroutines, starting from whatever RenderSettings holds at that
 * moment.
 */
using UnityEngine;
using System.Collections;

namespace TF2Environment {
	public class EnvRenderSettings : MonoBehaviour {
		
		public bool fog;
		public float interpolationTime = 1.0f;
		
		// FOG
		public Color fogColor = Color.white;
		public FogMode fogMode = FogMode.Linear;
		public float fogDensity = 0.01f;
		public float linearFogStart = 5;
		public float linearFogEnd = 150;
		
		// AMBIENT LIGHT
		public Color envAmbientLight;
		
		// Skybox
		public Material envSkyboxMaterial;
		
		// Lighting / visual
		public float cameraFarClipPlane = -1;
		/// <summary>
		/// As with cameraFarClipPlane, a value of zero or less leaves the current setting
		/// unchanged.
		/// </summary>
		public float pathHorizon = -1;
		
		// for the editor to use to set the ambient color values
		public void CaptureSettings() {
			// Stores the scene's current ambient light as this environment's target.
			envAmbientLight = RenderSettings.ambientLight;
		}
		
		public void ApplySettings(PathManager pathManager, Camera gameCam) {
	      	if (Application.isPlaying) {
				RenderSettings.fog = fog;
				
				if (fog) {
					StartCoroutine(FogInterpolationCoroutine());
				}
				StartCoroutine(AmbientLightInterpolationCoroutine());
				
				if (envSkyboxMaterial != null) {
					gameCam.GetComponent<Skybox>().material = envSkyboxMaterial;
				}
				
				if (cameraFarClipPlane > 0) {
					gameCam.farClipPlane = cameraFarClipPlane;
				}
				
				if (pathHorizon > 0) {
					pathManager.farHorizon = pathHorizon;
				}
			}
		}
		
		IEnumerator FogInterpolationCoroutine() {
			// Fog mode switches at once; only color, density and the linear range are blended.
			RenderSettings.fogMode = fogMode;
			
			float elapsedTime = 0;
			
			Color oldColor = RenderSettings.fogColor;
			float oldDensity = RenderSettings.fogDensity;
			float oldStart = RenderSettings.fogStartDistance;
			float oldEnd = RenderSettings.fogEndDistance;
			
			while (elapsedTime < interpolationTime) {
				elapsedTime += Time.deltaTime;
				// On the last frame, factor can pass 1, but Lerp clamps it, so the values end
				// exactly at the targets. With an interpolationTime of 0 the loop never runs, and
				// only the mode changes.
				float factor = elapsedTime / interpolationTime;
				
				RenderSettings.fogColor = Color.Lerp(oldColor, fogColor, factor);
				RenderSettings.fogDensity = Mathf.Lerp(oldDensity, fogDensity, factor);
				RenderSettings.fogStartDistance = Mathf.Lerp(oldStart, linearFogStart, factor);
				RenderSettings.fogEndDistance = Mathf.Lerp(oldEnd, linearFogEnd, factor);
				
				yield return null;
			}
		}
		
		IEnumerator AmbientLightInterpolationCoroutine() {
			Color oldColor = RenderSettings.ambientLight;
			
			float elapsedTime = 0;
			
			while (elapsedTime < interpolationTime) {
				elapsedTime += Time.deltaTime;
				float factor = elapsedTime / interpolationTime;
				
				RenderSettings.ambientLight = Color.Lerp (oldColor, envAmbientLight, factor);
				
				yield return null;
			}
		}
	}
}

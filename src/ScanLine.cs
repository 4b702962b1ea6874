/*
 * Image effect that sweeps a scan line over the camera view: each frame it advances a position,
 * clamps settings, feeds them to the material and blits through it.
 */
using UnityEngine;

public class ScanLine : MonoBehaviour {
	public Material mat;
	public Texture scanLineTexture;
	public float scanSpeed;
	public float scanPadding;
	public float scanSize;
	public float depthStart;
	public float depthEnd;
	public float scanAlphaMultiplier = 1f;
	public float scanTileSize = 1f;
	
	private int textureId;
	private float currentYPos;
	
	void Start() {
		GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;
		Reset();
	}
	
	void OnRenderImage (RenderTexture source, RenderTexture destination){		
		// Re-sends the texture only when a different asset is assigned, compared by instance ID.
		if (scanLineTexture != null && textureId != scanLineTexture.GetInstanceID()) {
			textureId = scanLineTexture.GetInstanceID();
			mat.SetTexture("_ScanLine", scanLineTexture);
		}
		
		currentYPos -= Time.deltaTime*scanSpeed;
		// Position falls from 1 toward -scanPadding, then wraps to 1; Reset restarts it at 0.
		if ( currentYPos < -scanPadding ) {
			currentYPos = 1.0f;
		}
		// Clamping writes back to the public fields; scanSize keeps a small positive floor.
		scanAlphaMultiplier = Mathf.Clamp01(scanAlphaMultiplier);
		scanSize = Mathf.Clamp(scanSize,0.0001f,1f);
		
		depthStart = Mathf.Clamp01(depthStart);
		depthEnd = Mathf.Clamp01(depthEnd);

		mat.SetFloat("_ScanYPos", currentYPos);
		mat.SetFloat("_DepthStart", depthStart);
		mat.SetFloat("_DepthEnd", depthEnd);
		mat.SetFloat("_ScanSize", scanSize);
		mat.SetFloat("_ScanAlphaMultiplier", scanAlphaMultiplier);
		mat.SetFloat("_ScanTileSize",scanTileSize);
		
		Graphics.Blit (source, destination, mat);
	}
	
	public void Reset() {
		currentYPos = 0.0f;
	}
}

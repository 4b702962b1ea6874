/*
 * Saves a copy of each child skinned mesh's UV set at Start. On iPhone it writes those copies back
 * into both UV channels of the shared meshes every frame. Renderers whose lowercased names end in
 * car, truck, trex or dino mesh are recorded as the car renderer, and all others as the robot
 * renderer.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TurntableCameraLocation {
	public TurntableCameraLocationId locationId;
	public GameObject locationObject;
	public GameObject modelObject;
}

public class CharacterTurntableInstance : MonoBehaviour {
	public List<TurntableCameraLocation> cameraLocations;
	private SkinnedMeshRenderer[] renderers;
	private Vector2[] robotUVs, carUVs;
	private Vector2[][] meshUVs;
	
	private SkinnedMeshRenderer carMeshRenderer, robotMeshRenderer;
	
	// Use this for initialization
	void Start () {
		StoreMeshUVs();
	}
	
	// Update is called once per frame
	void Update () {
		UpdateMeshes();
	}
	
	void StoreMeshUVs() {
		// Passing true includes inactive children, so models hidden at Start are also captured.
		renderers = GetComponentsInChildren<SkinnedMeshRenderer>(true);
		meshUVs = new Vector2[renderers.Length][];
		for (int i = 0; i < renderers.Length; i++) {
			Vector2[] uvs;
			SkinnedMeshRenderer smr = renderers[i];
			
			// Names are lowercased first, so the suffix match ignores case.
			if (smr.name.ToLower().EndsWith("car_mesh") || smr.name.ToLower().EndsWith("truck_mesh") || smr.name.ToLower().EndsWith("trex_mesh") || smr.name.ToLower().EndsWith("dino_mesh")) {
				// Each renderer keeps its own copy; with several matches of one kind, the last one
				// found is also kept in the per-kind field.
				uvs = carUVs = new Vector2[smr.sharedMesh.uv.Length];
				carMeshRenderer = smr;
			} else {
				uvs = robotUVs = new Vector2[smr.sharedMesh.uv.Length];
				robotMeshRenderer = smr;
			}
			
			System.Array.Copy(smr.sharedMesh.uv, uvs, uvs.Length);
			// meshUVs is indexed in step with renderers, and UpdateMeshes depends on that pairing.
			meshUVs[i] = uvs;
		}
	}
	
	void UpdateMeshes() {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			for (int i = 0; i < renderers.Length; i++) {
				Vector2[] uvs = meshUVs[i];
				SkinnedMeshRenderer smr = renderers[i];
				// Writing to sharedMesh changes the mesh asset, so every object using that mesh
				// sees these UVs.
				smr.sharedMesh.uv = uvs;
				smr.sharedMesh.uv1 = uvs;
			}
		}
	}
	
	void DoRender(SkinnedMeshRenderer renderer) {
		Graphics.DrawMeshNow(renderer.sharedMesh, renderer.transform.position, renderer.transform.rotation);
	}
}

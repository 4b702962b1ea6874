// Small stand-in of NGUI: UITable, stacking its children in one column by their widget heights.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour {
	public bool repositionNow;

	protected UIPanel mPanel;
	protected List<Transform> mChildren = new List<Transform>();

	public List<Transform> children { get { return mChildren; } }

	/// <summary>Finds the panel this table sits in (on itself or a parent).</summary>
	public void Init() {
		for (Transform t = transform; t != null && mPanel == null; t = t.parent) mPanel = t.GetComponent<UIPanel>();
	}

	protected virtual void Start() {
		Init();
		Reposition();
	}

	protected virtual void LateUpdate() {
		if (repositionNow) {
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>Takes the active child objects in order and lays them out top-down, each one's top-left corner
	/// under the previous one.</summary>
	public void Reposition() {
		mChildren.Clear();
		foreach (Transform t in transform) if (t.gameObject.activeSelf) mChildren.Add(t);
		float y = 0f;
		foreach (Transform t in mChildren) {
			UIWidget w = t.GetComponent<UIWidget>();
			Vector2 po = w != null ? w.pivotOffset : new Vector2(0f, 1f);
			float wid = w != null ? w.width : 0f, hgt = w != null ? w.height : 0f;
			t.localPosition = new Vector3(po.x * wid, -y - (1f - po.y) * hgt, t.localPosition.z);
			y += hgt;
		}
	}
}

// Small stand-in of NGUI: UIPanel, a rect with alpha, depth and an optional clip region (nothing is drawn).
using UnityEngine;

public class UIPanel : UIRect {
	[SerializeField] float mAlpha = 1f;
	[SerializeField] Vector2 mClipCenter;
	[SerializeField] Vector2 mClipSize;

	public int depth;
	public Vector2 clipOffset;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp(value, 0f, 1f); } }

	/// <summary>The clip size, or the screen's when the panel doesn't clip.</summary>
	public float width { get { return mClipSize.x > 0f ? mClipSize.x : Screen.width; } }
	public float height { get { return mClipSize.y > 0f ? mClipSize.y : Screen.height; } }

	/// <summary>Sets the clip region in local space, from its bottom-left corner.</summary>
	public void SetRect(float x, float y, float width, float height) {
		mClipSize = new Vector2(width, height);
		mClipCenter = new Vector2(x + width * 0.5f, y + height * 0.5f);
	}

	/// <summary>True when the widget's rect overlaps the clip region moved by clipOffset; an unclipped panel shows all.</summary>
	public bool IsVisible(UIWidget w) {
		if (mClipSize.x <= 0f || mClipSize.y <= 0f) return true;
		Vector3[] c = w.worldCorners;
		Vector2 center = mClipCenter + clipOffset;
		Vector3 min = transform.TransformPoint(new Vector3(center.x - mClipSize.x * 0.5f, center.y - mClipSize.y * 0.5f, 0f));
		Vector3 max = transform.TransformPoint(new Vector3(center.x + mClipSize.x * 0.5f, center.y + mClipSize.y * 0.5f, 0f));
		return c[2].x > min.x && c[0].x < max.x && c[2].y > min.y && c[0].y < max.y;
	}
}

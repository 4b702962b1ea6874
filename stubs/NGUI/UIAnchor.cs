// Small stand-in of NGUI: UIAnchor and UIStretch, placing and sizing an object against a container widget or the screen each frame.
using UnityEngine;

public class UIAnchor : MonoBehaviour {
	public GameObject container;
	public Vector2 relativeOffset;

	/// <summary>Centres the object on the container widget, moved by relativeOffset times the widget's size.</summary>
	void Update() {
		UIWidget w = container != null ? container.GetComponent<UIWidget>() : null;
		if (w == null) return;
		Vector3[] c = w.worldCorners;
		Vector3 p = transform.position;
		p.x = (c[0].x + c[2].x) * 0.5f + relativeOffset.x * (c[2].x - c[0].x);
		p.y = (c[0].y + c[2].y) * 0.5f + relativeOffset.y * (c[2].y - c[0].y);
		transform.position = p;
	}
}

public class UIStretch : MonoBehaviour {
	public enum Style { None, Horizontal, Vertical, Both }

	public Style style = Style.None;
	public Vector2 relativeSize = Vector2.one;

	/// <summary>Sizes the object's widget to the screen times relativeSize.</summary>
	void Update() {
		UIWidget w = GetComponent<UIWidget>();
		if (w == null || style == Style.None) return;
		if (style != Style.Vertical) w.width = Mathf.RoundToInt(Screen.width * relativeSize.x);
		if (style != Style.Horizontal) w.height = Mathf.RoundToInt(Screen.height * relativeSize.y);
	}
}

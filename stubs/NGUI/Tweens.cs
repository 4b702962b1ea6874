// Small stand-in of NGUI: the tween components the game uses (alpha, colour, position, scale).
using UnityEngine;

public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;

	UIRect mRect;

	/// <summary>The alpha of the UIRect on this object, or the first one below it.</summary>
	float value {
		get { return rect != null ? rect.alpha : 1f; }
		set { if (rect != null) rect.alpha = value; }
	}

	UIRect rect {
		get {
			if (mRect == null) mRect = GetComponent<UIRect>();
			if (mRect == null) mRect = GetComponentInChildren<UIRect>();
			return mRect;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }
	public override void SetStartToCurrentValue() { from = value; }
	public override void SetEndToCurrentValue() { to = value; }
}

/// <summary>
/// This tints only a UIWidget on this object. NGUI's TweenColor also drives a sprite renderer,
/// light or material.
/// </summary>
public class TweenColor : UITweener {
	public Color from = Color.white;
	public Color to = Color.white;

	UIWidget mWidget;

	/// <summary>The colour of the widget on this object.</summary>
	Color value {
		get { return widget != null ? widget.color : Color.white; }
		set { if (widget != null) widget.color = value; }
	}

	UIWidget widget { get { if (mWidget == null) mWidget = GetComponent<UIWidget>(); return mWidget; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = Color.Lerp(from, to, factor); }
	public override void SetStartToCurrentValue() { from = value; }
	public override void SetEndToCurrentValue() { to = value; }
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = Vector3.Lerp(from, to, factor); }
	public override void SetStartToCurrentValue() { from = value; }
	public override void SetEndToCurrentValue() { to = value; }
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = Vector3.Lerp(from, to, factor); }
	public override void SetStartToCurrentValue() { from = value; }
	public override void SetEndToCurrentValue() { to = value; }
}

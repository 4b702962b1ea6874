// Small stand-in of NGUI: UIScrollView and the drag helpers; there is no dragging here, so nothing moves by itself.
using UnityEngine;

public class UIScrollView : MonoBehaviour {
	public enum Movement { Horizontal, Vertical, Unrestricted }
	public delegate void OnDragFinished();

	public Movement movement = Movement.Horizontal;
	public OnDragFinished onDragFinished;

	Vector3 mStartPosition;
	Vector2 mStartClipOffset;
	UIPanel mPanel;

	public UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }
	public bool canMoveHorizontally { get { return movement != Movement.Vertical; } }
	public Vector3 currentMomentum { get; set; }

	void Awake() {
		mStartPosition = transform.localPosition;
		if (panel != null) mStartClipOffset = panel.clipOffset;
	}

	/// <summary>Stops a spring animation; no springs run here.</summary>
	public void DisableSpring() {}

	/// <summary>Scrolls back to where the view started.</summary>
	public void ResetPosition() {
		transform.localPosition = mStartPosition;
		if (panel != null) panel.clipOffset = mStartClipOffset;
	}
}

public class UIDragScrollView : MonoBehaviour {
	public UIScrollView scrollView;
}

public class UIDraggableCamera : MonoBehaviour {}

public class UIDragCamera : MonoBehaviour {
	public UIDraggableCamera draggableCamera;
}

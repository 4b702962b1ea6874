// Small stand-in of NGUI: UIRect, the base of widgets and panels, with its four anchor points (no layout is computed).
using UnityEngine;

public abstract class UIRect : MonoBehaviour {
	/// <summary>One edge's anchor: a target, a fraction of the target's size and a pixel offset.</summary>
	[System.Serializable]
	public class AnchorPoint {
		public Transform target;
		public float relative;
		public int absolute;

		public AnchorPoint() {}
		public AnchorPoint(float relative) { this.relative = relative; }
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint(1f);

	public abstract float alpha { get; set; }

	public bool isAnchoredHorizontally { get { return leftAnchor.target != null || rightAnchor.target != null; } }
	public bool isAnchoredVertically { get { return bottomAnchor.target != null || topAnchor.target != null; } }

	/// <summary>Told after the rect moved to another parent; it keeps no parent data of its own, so nothing is refreshed.</summary>
	public virtual void ParentHasChanged() {}
}

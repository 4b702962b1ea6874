/*
 * Tweens a label's integer from startVal to endVal alongside the inherited color tween. The value
 * is written with thousands separators through formatStr.
 */
using UnityEngine;

public class TweenStat : TweenColor {
	public int startVal;
	public int endVal;
	public UILabel label;
	public string formatStr;
	private float prevFactor;
	
	protected override void Start() {
		if (label == null) {
			label = GetComponent<UILabel>();
		}
		base.Start();
	}
	
	protected override void OnUpdate(float factor, bool isFinished) {
		base.OnUpdate(factor, isFinished);
		
		if (label != null) {
			if (string.IsNullOrEmpty(formatStr)) {
				formatStr = "{0}";
			}
            // While the factor rises, the value is interpolated: 100 to 200 at 0.25 shows 125.
            // Otherwise the end value is shown.
            if (prevFactor < factor) {
                label.text = string.Format(formatStr, ((int)((startVal * (1f - factor)) + (endVal * factor))).ToString("N0"));
            }
            else {
                label.text = string.Format(formatStr, ((int)endVal).ToString("N0"));
            }
		}
        prevFactor = factor;
	}
	
	public override void SetEndToCurrentValue() {
		base.SetEndToCurrentValue();
		// Setting -1 makes the next update count as rising.
		prevFactor = -1;
	}
	
	public override void SetStartToCurrentValue() {
		base.SetStartToCurrentValue();
		prevFactor = -1;
	}
}

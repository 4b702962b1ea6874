/*
 * Slides an anchored NGUI widget by moving its anchors' relative values from a start offset to an
 * end offset over _duration seconds, each time it is enabled. Awake stores the anchors on each
 * anchored axis and places the widget at the start. Update advances the interpolation until it
 * reaches 1.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class UITweenAnchor : MonoBehaviour {
	
	[SerializeField]
	private float _duration;
	
	[SerializeField]
	private float _relativeHorizontalScroll;
	
	[SerializeField]
	private float _relativeVerticalScroll;
	
	private UIWidget	_widget;
	private UIRect.AnchorPoint _left;
	private UIRect.AnchorPoint _right;
	private UIRect.AnchorPoint _top;
	private UIRect.AnchorPoint _bottom;
	
	private float		_lerp;
	private float		_horizontalFrom;
	private float		_horizontalTo;
	private float		_verticalFrom;
	private float		_verticalTo;
	
	private void Awake() {
		_widget = GetComponent<UIWidget>();
		
		if(_widget.isAnchoredHorizontally) {
			
			_left = _widget.leftAnchor;
			_right = _widget.rightAnchor;
			// The scroll is split around the rest position: e.g. 0.4 moves left from -0.2 to 0.2
			// and right from 0.8 to 1.2, so the gap between left and right stays 1 throughout.
			_horizontalTo = _relativeHorizontalScroll / 2;
			_horizontalFrom = -_horizontalTo;
			_left.relative = _horizontalFrom;
			_right.relative = _horizontalFrom + 1.0f;
		}
		if(_widget.isAnchoredVertically) {
			
			_top = _widget.topAnchor;
			_bottom = _widget.bottomAnchor;
			
			_verticalTo = _relativeVerticalScroll / 2;
			_verticalFrom = -_verticalTo;			
			_bottom.relative = _verticalFrom;
			_top.relative = _verticalFrom + 1.0f;
		}
	}
	
	private void OnEnable() {
		// Update sets the anchors from this value, so the first frame after enabling jumps back
		// near the start and replays the slide.
		_lerp = 0;
	}
	
	private void Update() {
		if(_lerp < 1.0f) {
			// Mathf.Lerp clamps values above 1, so the last frame lands exactly on the end
			// offsets; a _duration of 0 jumps straight to the end.
			_lerp += Time.deltaTime / _duration;
			
			if(_widget.isAnchoredHorizontally) {
				
				_left.relative = Mathf.Lerp(_horizontalFrom, _horizontalTo, _lerp);
				_right.relative = Mathf.Lerp(_horizontalFrom + 1.0f, _horizontalTo + 1.0f, _lerp);
			}
			
			if(_widget.isAnchoredVertically) {
				
				_bottom.relative = Mathf.Lerp(_verticalFrom , _verticalTo, _lerp);
				_top.relative = Mathf.Lerp(_verticalFrom + 1.0f , _verticalTo + 1.0f, _lerp);	
			}
		}
	}
}

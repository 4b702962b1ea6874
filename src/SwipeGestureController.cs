/*
 * Forwards NGUI drag and press events to optional delegates, scaling drag deltas by the widget's
 * size. For example, a 50-pixel drag on a 200-wide widget becomes 0.25.
 */
using UnityEngine;

public class SwipeGestureController : MonoBehaviour 
{
	public System.Action<Vector2> dragDelegate;
	public System.Action<bool> pressDelegate;
	
	private void OnDrag(Vector2 delta)
	{
		if(dragDelegate != null)
		{
			dragDelegate(new Vector2(delta.x/GetComponent<UIWidget>().width, delta.y/GetComponent<UIWidget>().height));
		}
	}
	
	private void OnPress(bool isDown)
	{
		if(pressDelegate != null)	
		{
			pressDelegate(isDown);
		}
	}
}

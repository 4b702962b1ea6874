/*
 * Defines a web-view interface whose virtual members do nothing here, with IsReady reporting
 * false; the non-virtual helpers build offsets or JavaScript calls and pass them to SetOffset or
 * ExecuteJS, so they take effect only when a subclass overrides those.
 */
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public virtual void OnDestroy ()
	{
	}
	
	public virtual void SetOffset (int left, int top, int right, int bottom)
	{
	}
	
	public virtual void SetVisibility (bool v)
	{
	}
	
	public virtual void RequestURL (string url)
	{
	}
	
	public virtual void ExecuteJS (string js)
	{
	}
	
	public virtual bool IsReady ()
	{
		return false;
	}
	
	public virtual void SetURLObserver (GameObject target, string funtion)
	{
	}
	
	public virtual void SetErrorObserver (GameObject target, string funtion)
	{
	}
	
	public virtual void SetStartObserver (GameObject target, string funtion)
	{
	}
	
	public virtual void SetFinishObserver (GameObject target, string funtion)
	{
	}
	
	public virtual void OverrideURL (bool val)
	{
	}
	
	public void SetOffsetLikePopup ()
	{
		// Insets the view by 10% of the screen on every side, so 1920x1080 gives SetOffset(192,
		// 108, 192, 108).
		int l = Mathf.RoundToInt (Screen.width * 0.1f);
		int t = Mathf.RoundToInt (Screen.height * 0.1f);
		SetOffset (l, t, l, t);
	}
	
	public void SetPosition (int left, int top)
	{
	}
	
	public void SetSize (int width, int height)
	{
	}
	
	public void RefreshCache ()
	{
		ExecuteJS ("window.location.reload(true)");
	}
	
	public void goBack ()
	{
		
		ExecuteJS ("window.history.back()");
	}
	
	public void goForward ()
	{
		
		ExecuteJS ("window.history.forward()");
	}
}

using UnityEngine; 
using System;

[Serializable]
public abstract class PerpetualScrollViewItem : MonoBehaviour
{
	[SerializeField] private Vector2 _dimensions;
	
	private int _id;
	public int Width { get { return Convert.ToInt32(_dimensions.x); } }
	public int Height { get { return Convert.ToInt32(_dimensions.y); } }
	
	//handle id as the board requires, eg update label
	public int Id
	{ 
		get { return _id; }
		// Each set calls OnIdChanged, even when the value is the same, so subclasses reset their
		// content on every recycle.
		set { _id = value; OnIdChanged(); }
	}
	
	public abstract void OnIdChanged();
}

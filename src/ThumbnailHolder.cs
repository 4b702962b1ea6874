/*
 * Holds a single texture reference on a GameObject.
 */
using UnityEngine;

public class ThumbnailHolder : MonoBehaviour {
	
	public Texture2D thumbnail;
}

/*
 * Pairs an atlas reference with the name of an image in it, as a serializable value.
 */
using UnityEngine;

[System.Serializable]
public class SpriteImageDef  {
	public UIAtlas atlas;
	public string imageName;
}

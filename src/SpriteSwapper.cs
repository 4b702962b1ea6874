using UnityEngine;

public class SpriteSwapper : MonoBehaviour {
	//The two sprites we are swapping between.
	public string spriteName1;
	public string spriteName2;

	//The sprite whose image we are currently changing.
	//This must be present!
	private UISprite sprite;

	//Tracks which sprite we are using.
	//Sprite1 starts.
	private bool useSprite1 = true;
	
	//Start gets our UISprite
	void Start() {
		sprite = GetComponent<UISprite>();
		
		//Throw up an error if the sprite is not on this object.
		if(sprite == null) {
			Debug.LogError("ERROR: SpriteSwapper requires a UISprite on the same object!");
		}
	}
	
	//Our function to swap back and forth.
	public void SwapSprites() {
		useSprite1 = !useSprite1;
		
		// Flips the flag first, so the sprite shown always matches the new state; after Start the
		// first call shows spriteName2.
		sprite.spriteName = useSprite1 ? spriteName1 : spriteName2;
	}

	//Function to switch to sprite1
	public void SwitchToSprite1() {
		// Keeps the flag in step with the shown sprite so a later SwapSprites toggles from the
		// right state.
		useSprite1 = true;
		sprite.spriteName = spriteName1;
	}

	//Function to switch to sprite2
	public void SwitchToSprite2() {
		useSprite1 = false;
		sprite.spriteName = spriteName2;
	}
}

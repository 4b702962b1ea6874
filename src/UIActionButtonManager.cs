using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// Awake reads this component, so it must sit on the same object.
/// </summary>
[RequireComponent(typeof(SpecialBarSegmentManager))]
public class UIActionButtonManager : MonoBehaviour {

	//references to sprite so we can turn on and off.
	public UISprite jump;
	public UISprite xform;
	public UISprite shoot;
	public UISprite dash;

	public UISlider specialBar;

	private bool useSpecialBar = false;
	public bool UseSpecialBar {
		get {return useSpecialBar;}
		// Setting this also shows or hides the bar at once; ShowAll later reads the flag to decide
		// whether to show it.
		set {
			useSpecialBar = value;
			specialBar.gameObject.SetActive(value);
		}
	}

	/// <summary>
	/// Should return the bar fill in the slider's 0 to 1 range; it is polled every LateUpdate.
	/// </summary>
	public delegate float SpecialBarFillPerc();

	//Used to fill the special bar.
	public SpecialBarFillPerc specialBarFillFn;

	//They should be set up so that the background is a child of their corresponding foreground image.
	//This will be used to make the background flash.
	
	//Sequences that will handle flashing of buttons.
	Sequence jumpSeq;
	Sequence xformSeq;
	Sequence shootSeq;
	Sequence dashSeq;

	SpecialBarSegmentManager segmentMgr;

	void Awake() {
		segmentMgr = GetComponent<SpecialBarSegmentManager>();
	}

	public void HideAll() {
		jump.gameObject.SetActive(false);
		xform.gameObject.SetActive(false);
		shoot.gameObject.SetActive(false);
		dash.gameObject.SetActive(false);
		specialBar.gameObject.SetActive(false);
	}

	public void ShowAll() {
		jump.gameObject.SetActive(true);
		xform.gameObject.SetActive(true);
		shoot.gameObject.SetActive(true);
		dash.gameObject.SetActive(true);
		// The special bar is only shown again if it is in use, unlike the buttons which always
		// return.
		if(useSpecialBar) specialBar.gameObject.SetActive(true);
	}

	public void ShowJumpButton() {
		jump.gameObject.SetActive(true);

		//Make sure we are using sprite1 for the jump (mid-jump) button.
		jump.GetComponent<SpriteSwapper>().SwitchToSprite1();
	}

	public void ShowXformButton() {
		xform.gameObject.SetActive(true);
		
		//Make sure we are using sprite1 for the xform button.
		xform.GetComponent<SpriteSwapper>().SwitchToSprite1();
	}

	public void ShowShootButton() {
		shoot.gameObject.SetActive(true);
		
		//Make sure we are using sprite1 for the shoot button.
		shoot.GetComponent<SpriteSwapper>().SwitchToSprite1();
	}

	public void ShowDashButton() {
		dash.gameObject.SetActive(true);

		//Make sure we are using sprite1 for the dash button.
		dash.GetComponent<SpriteSwapper>().SwitchToSprite1();
	}

	public void ShowSpecialBar() {
		specialBar.gameObject.SetActive(true);
	}

	public void ResetButtonSprites() {
		jump.GetComponent<SpriteSwapper>().SwitchToSprite1();
		xform.GetComponent<SpriteSwapper>().SwitchToSprite1();
		shoot.GetComponent<SpriteSwapper>().SwitchToSprite1();
		dash.GetComponent<SpriteSwapper>().SwitchToSprite1();
	}
	
	/// <summary>
	/// Calling again while a flash runs replaces the stored sequence without killing the old one.
	/// </summary>
	public void FlashJumpButton(float fadeDelay, float edgeDelay) {
		jumpSeq = FlashButton(jump, fadeDelay, edgeDelay);
	}

	public void FlashXformButton(float fadeDelay, float edgeDelay) {
		xformSeq = FlashButton(xform, fadeDelay, edgeDelay);
	}

	public void FlashShootButton(float fadeDelay, float edgeDelay) {
		shootSeq = FlashButton(shoot, fadeDelay, edgeDelay);
	}

	public void FlashDashButton(float fadeDelay, float edgeDelay) {
		dashSeq = FlashButton(dash, fadeDelay, edgeDelay);
	}

	//Helper Methods
	public Sequence FlashButton(UISprite button, float fadeDelay, float edgeDelay) {
		//This is our "background" that change between colors.
		UISprite bg = null;
		
		//Get the sprite in this container that is not this object.
		//That will be our "background" that we will flash.
		foreach(Transform child in button.transform) {
			// Iterating a transform only visits direct children; the first one with a UISprite
			// becomes the flashing background.
			bg = child.GetComponent<UISprite>();
			
			if(bg != null) break;
		}
		
		if(bg != null) {
			//Make sure it is enabled.
			bg.gameObject.SetActive(true);

			//Reset its alpha before doing anything.
			Color c1 = bg.color;
			// Alpha starts at 0 so every loop begins from invisible and restarts cleanly.
			c1.a = 0;
			bg.color = c1;
			
			Color c2 = bg.color;
			c2.a = 1;
			
			//Create a sequence.
			Sequence flashSeq = new Sequence(
				new SequenceParms()
				.Loops(-1, LoopType.Restart)
			);
			
			//Fade the bg in, delay, and fade out.
			flashSeq.Append(HOTween.To(bg, fadeDelay, 
				new TweenParms()
				.Prop("color", c2)
			));
			flashSeq.AppendInterval(edgeDelay);
			flashSeq.Append(HOTween.To(bg, fadeDelay, 
				new TweenParms()
				.Prop("color", c1)
			));
			flashSeq.AppendInterval(edgeDelay);
			
			//Play that sequence.
			flashSeq.Play();

			//Save it.
			return flashSeq;
		}

		//If we reached here, without a bg being found, don't return an error, just return null.
		return null;
	}

	
	//This function is the same as can be used to stop any flashing button.
	public void StopFlashJumpButton() { 
		StopFlashButton(jumpSeq,jump);

		//We need to nullify the sequence respective to the flashing element.
		jumpSeq = null;
	}

	public void StopFlashXformButton() { 
		StopFlashButton(xformSeq, xform);

		//We need to nullify the sequence respective to the flashing element.
		xformSeq = null;
	}

	public void StopFlashShootButton() { 
		StopFlashButton(shootSeq, shoot);

		//We need to nullify the sequence respective to the flashing element.
		shootSeq = null;
	}

	public void StopFlashDashButton() { 
		StopFlashButton(dashSeq, dash);

		//We need to nullify the sequence respective to the flashing element.
		dashSeq = null;
	}

	/// <summary>
	/// Hides the background even when no sequence was passed, leaving the button in its resting
	/// look.
	/// </summary>
	public void StopFlashButton(Sequence seq, UISprite button) {
		//Kill the sequence first.
		if(seq != null) seq.Kill();
		
		//Disable the bg of the button so we don't see it at all.
		UISprite bg = null;
		
		//Get the sprite in this container that is not this object.
		//That will be our "background" that we will flash.
		foreach(Transform child in button.transform) {
			bg = child.GetComponent<UISprite>();
			
			if(bg != null) break;
		}
		
		if(bg != null) {
			//Disable it.
			bg.gameObject.SetActive(false);
		}
	}

	
	// Update is called once per frame
	void LateUpdate () {
		// Runs in LateUpdate so the fill reflects values changed during this frame's Update.
		if(specialBar != null && specialBarFillFn != null) {
			float fillPerc = specialBarFillFn();
			specialBar.value = fillPerc;
		}

	}

	public void SetSpecialBarSegments(int count) {
		// Count is one-based; see CreateSegments.
		segmentMgr.CreateSegments(count);
	}
}

/*
 * Applies a character's button art and special-bar settings to a UIController's button manager.
 * OverrideUI runs the sprite swap, the fill delegate, the special-bar flag and, only when that
 * flag is set, the segment count.
 */
using UnityEngine;

public class UIOverride : MonoBehaviour {
	public string			shootSprite;
	public string			shootDownSprite;
	
	public string			meleeSprite;
	public string			meleeDownSprite;
	
	public string			jumpSprite;
	public string			jumpDownSprite;
	
	public string			transformSprite;
	public string			transformDownSprite;
	
	public string			specialSprite;
	public string			specialDownSprite;
	
	public bool				useSpecialBar;
	public int				specialBarSegments;
	/// <summary>
	/// Assigned to the button manager only when not null, so null keeps its current fill function.
	/// </summary>
	public UIActionButtonManager.SpecialBarFillPerc		specialBarFill;
	
	public void OverrideUI (UIController ui) {
		SwapSprites(ui);
		SetupDelegates(ui);
		SetFlags(ui);
		if (useSpecialBar) {
			ui.buttonManager.SetSpecialBarSegments(specialBarSegments);			
		}
	}
	
	public void SwapSprites (UIController ui) {
		UIActionButtonManager bm = ui.buttonManager;
		SwapButtonSprites(bm.shoot, shootSprite, shootDownSprite);
		SwapButtonSprites(bm.dash, meleeSprite, meleeDownSprite);
		SwapButtonSprites(bm.jump, jumpSprite, jumpDownSprite);
		SwapButtonSprites(bm.xform, transformSprite, transformDownSprite);
		// The special button is the UISprite on the special bar object.
		UISprite specialBtn = bm.specialBar.GetComponent<UISprite>();
		SwapButtonSprites(specialBtn, specialSprite, specialDownSprite);
	}
	
	/// <summary>
	/// An empty or null name leaves that sprite unchanged. The up sprite goes to both the button
	/// and the swapper's first name, while the down sprite only goes to the swapper, since the
	/// button shows the up sprite at rest.
	/// </summary>
	private void SwapButtonSprites (UISprite button, string upSprite, string downSprite) {
		SpriteSwapper swapper = button.GetComponent<SpriteSwapper>();
		if (!string.IsNullOrEmpty(upSprite)) {
			button.spriteName = upSprite;
			if (swapper != null) swapper.spriteName1 = upSprite;
		}
		
		if (!string.IsNullOrEmpty(downSprite)) {
			if (swapper != null)
				swapper.spriteName2 = downSprite;
		}
	}
	
	public void SetupDelegates (UIController ui) {
		UIActionButtonManager bm = ui.buttonManager;
		if (specialBarFill != null) {
			bm.specialBarFillFn = specialBarFill;
		}
	}
	
	public void SetFlags (UIController ui) {
		UIActionButtonManager bm = ui.buttonManager;
		// Written even when false, so an override can turn off the special bar.
		bm.UseSpecialBar = useSpecialBar;
	}
}

/*
 * Controls a pop-up menu overlay. show fills the inbox badge and the social buttons, disables the
 * main back button, turns on the fade and tweens the panel in. Each menu action first calls hide
 * and then opens a scene, popup or URL. hide fades out and enlarges the panel, re-enables the back
 * button, and deactivates the object half a second later unless show has run again in the
 * meantime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using ThriftDataModel;

public class OverlayMenuController : MonoBehaviour {	
	public GameObject fade;
	public BackButton mainBackButton;
	public string TwitterUrl = "https://social.example/examplestudio";
	
	/// <summary>
	/// Last requested visibility; hideInternal reads it after its delay to decide whether to
	/// deactivate.
	/// </summary>
	private bool showing = false;

	public UILabel InboxNotification;
	public UILabel SocialButtonLabel;
	
	public GameObject socialButton;
	public GameObject smallTwitterButton;	
	public GameObject bigTwitterButton;
	
	// tweeners
	Holoville.HOTween.Tweener alphaTween;
	Holoville.HOTween.Tweener scaleTween;
	
	#region Button callbacks
	public void OnGacha() {
       hide();
	   StoreGachaSceneModel storeGacha = new StoreGachaSceneModel();
	   SceneTransitionManagerHelper.PushToScene(SceneRegistry.Scene.StoreGacha, storeGacha, true);
	}
	
	public void OnInbox() {
        hide();
		SceneTransitionManagerHelper.PushToScene(SceneRegistry.Scene.Inbox, null, true);
	}
	
	public void OnSocial() {
		hide();
		StartCoroutine(FacebookUpgradeHelper.AttemptFacebookUpgrade());
	}
	
	public void OnSettings() {
		hide();
		SceneTransitionManagerHelper.PushToScene(SceneRegistry.Scene.Settings, null, true);
	}
	
	public void OnNews() {
		hide();
		News news = DataModelManager.Instance.DataModel.GetCurrentNews();
		// Without current news, the action only closes the menu.
		if (news != null) {
            NewsSceneModel newsPopupScene = 
                new NewsSceneModel(news.LinkUrl);
            PopupManager.Show(newsPopupScene);
		}
	}
	
	public void OnTwitter() {
		hide();
		Application.OpenURL(TwitterUrl);
	}
	#endregion

	public void show() {
		
		// inbox
		var inboxEntries = UserProfileManager.Instance.UserProfile.GiftInbox;
		int inboxCount = inboxEntries.Count;
		InboxNotification.text = string.Format("{0}", inboxCount);
		// The badge appears only when the inbox is not empty.
		InboxNotification.gameObject.SetActive(inboxCount > 0);
		
		// social 
		bool loggedIn = FB.IsLoggedIn;
		
		// Logged-in players get the big button; everyone else gets the social login button and the
		// small one.
		socialButton.SetActive(!loggedIn);
		smallTwitterButton.SetActive(!loggedIn);
		bigTwitterButton.SetActive(loggedIn);
		
        // disable back button
        mainBackButton.enabled = false;
		
		// enable fade
		fade.SetActive(true);
		
		showing = true;
		gameObject.SetActive(true);
        GetComponent<UIPanel>().alpha = 0;
		
		// stop tweening
		transform.localScale = Vector3.one;
		
		// Running tweens are killed so that a show interrupting a hide does not fight it over
		// alpha and scale.
		if (alphaTween != null) {
			alphaTween.Kill();
		}
		if (scaleTween != null) {
			scaleTween.Kill();
		}

		alphaTween = Holoville.HOTween.HOTween.To(GetComponent<UIPanel>(), 0.3f, "alpha", 1f);
		// From starts the scale at 1.1 and settles it to 1, so the menu shrinks into place while
		// it fades in.
		scaleTween = Holoville.HOTween.HOTween.From(transform, 0.3f, "localScale", Vector3.one * 1.1f);
	}
	
	public void hide() {
		showing = false;
		// A coroutine cannot start on an inactive object, so a menu that is already hidden is left
		// alone.
		if (gameObject.activeSelf)
		{
			StartCoroutine(hideInternal());
		}
	}
	
	IEnumerator hideInternal() {
		fade.SetActive(false);
		mainBackButton.enabled = true;

		if (alphaTween != null) {
			alphaTween.Kill();
		}
		if (scaleTween != null) {
			scaleTween.Kill();
		}
		
		alphaTween = Holoville.HOTween.HOTween.To(GetComponent<UIPanel>(), 0.2f, "alpha", 0);
		scaleTween = Holoville.HOTween.HOTween.To(transform, 0.2f, "localScale", Vector3.one * 1.1f);
		
        // The wait is longer than the 0.2 s tweens; if show ran during it, showing is true and the
        // menu stays active.
        yield return new WaitForSeconds(.5f);
        
        	gameObject.SetActive(showing);
	}
	
	public void OnBackButton() 
	{
		hide();
	}
	
	public void InventoryButtonPressed() {
		hide();
		InventorySceneModel inventoryScene = new InventorySceneModel();
		SceneTransitionManagerHelper.PushToScene(SceneRegistry.Scene.Inventory, inventoryScene, true);
	}

	public void OnStore()
	{
		hide();
		StoreSceneModel store = new StoreSceneModel();
		SceneTransitionManager.PushToScene(SceneRegistry.Scene.Store, store, true);
	}
}

/*
 * Drives the top HUD bar: the hard and soft currency labels, a gift-count badge, the energon bar
 * with its recharge countdown, background music volume, and the highlighting of the store tabs.
 * Start does its work inside the StartupManager callback, where it reads the energon item and the
 * infinite-boost count, fills the labels, starts the countdown and subscribes to profile, balance
 * and scene-transition events. OnDestroy removes those handlers the same way. Profile updates
 * re-read the boost count and refresh both the labels and the timer, while scene transitions
 * switch between the two right-hand panels and choose which tab looks pressed.
 */
using Holoville.HOTween;
using System.Collections;
using System.Collections.Generic;
using ThriftDataModel;
using ThriftProtocol;
using UnityEngine;

public class TopHUDController : MonoBehaviour {
	public UILabel hardCurrencyLabel;
	public UILabel softCurrencyLabel;
	public OverlayMenuController overlayMenu;
	public BackButton backButton;
	public UILabel notification;
	public UILabel heading, subHeading;
	
	long lastRechargeTime;
	public GameObject energonBar;
	public UISprite energonMax;
	public UILabel energonLabel;
	public UIProgressBar energonProgressBar;
	public UILabel energonTimer;
	public ButtonController addEnergonButton;
	/// <summary>
	/// Count of the "energonBoostInf" currency; a value of 1 or more means unlimited energon, so
	/// the bar is hidden.
	/// </summary>
	int energonBoostInf;
	ThriftDataModel.Item energonItem;
	public AudioSource backgroundMusicAudio;

	public GameObject RightPart;
	public GameObject RightPart2;
	public Color tabPressedColor;
	public Color tabNormalColor;
	public Color tabTextColor;
	public GameObject[] tabs;
	GameObject currentTab = null;
	
	public void Awake()
	{
		// Both currency labels start invisible, and UpdatePlayerInfo fades them in to full alpha
		// over half a second.
		hardCurrencyLabel.alpha = 0.0f;
		softCurrencyLabel.alpha = 0.0f;
		VolumeController.Instance.RegisterVolumeController(SetVolume);
	}
	
	public void Start()
	{
		StartupManager.Instance.Callback
		(
			delegate
			{
				energonBoostInf = UserProfileManager.Instance.UserProfile.GetCurrencyCount("energonBoostInf");
				energonItem = DataModelManager.Instance.DataModel.ItemForName("energon");
				// If the energon item is missing, the labels are not filled and no countdown
				// starts.
				if(energonItem != null)
				{
					UpdatePlayerInfo();
					RestartEnergonTimers();
				}
				else
				{
					Debug.LogError("No currency found for Energon in Items");
				}

				UserProfileManager.Instance.Updated += OnUserProfileUpdated;
				MobagePurchaseManager.Instance.MobageBalanceUpdated += OnMobageBalanceUpdated;

				SceneTransitionManager.SceneTransitionInFinishedCallback += SceneTransitionInCallback;
			}
		);
	}

	void OnUserProfileUpdated(UserProfile newUserProfile)
	{
		energonBoostInf = UserProfileManager.Instance.UserProfile.GetCurrencyCount("energonBoostInf");
		UpdatePlayerInfo();
		RestartEnergonTimers();
	}
	
	void OnMobageBalanceUpdated(int newBalance)
	{
		hardCurrencyLabel.text = newBalance.ToString("N0");
	}
	
	void OnDestroy()
	{
		VolumeController.Instance.RemoveVolumeController(SetVolume);
		StartupManager.Instance.Callback
		(
			delegate
			{
				UserProfileManager.Instance.Updated -= OnUserProfileUpdated;
				MobagePurchaseManager.Instance.MobageBalanceUpdated -= OnMobageBalanceUpdated;
				
				SceneTransitionManager.SceneTransitionInFinishedCallback -= SceneTransitionInCallback;
			}
		);
	}

	public void SetVolume(float sfxVolume, float musicVolume)
	{
		backgroundMusicAudio.volume = musicVolume;
	}

	public void StopAudio()
	{
		backgroundMusicAudio.Stop();
	}

	public void PlayAudio()
	{
		backgroundMusicAudio.Play();
	}

	public void RestartEnergonTimers()
	{
		// This uses Unity's overloaded equality, which is true once the component has been
		// destroyed, so a late event callback does nothing.
		if (this == null)
		{
			return;
		}
		
		// Stopping every coroutine first keeps only one EnergonTimer running, and each restart
		// recomputes the remaining time from the current profile.
		StopAllCoroutines();

		if(energonBoostInf < 1)
			StartCoroutine(EnergonTimer(energonItem));
		else
			energonBar.SetActive(false);
	}

	public void UpdatePlayerInfo()
	{
		if (this == null)
		{
			return;
		}
		
		Tweener animator = HOTween.To(hardCurrencyLabel, 0.5f, "alpha", 1.0f);
		animator = HOTween.To(softCurrencyLabel, 0.5f, "alpha", 1.0f);

		softCurrencyLabel.text = UserProfileManager.Instance.UserProfile.CurrentGold().ToString("N0");

		if (energonBoostInf < 1)
		{
			energonProgressBar.value = UserProfileManager.Instance.UserProfile.NormalizedCurrentEnergon(energonItem);
			energonLabel.text = UserProfileManager.Instance.UserProfile.CurrentEnergon(energonItem).ToString("N0") + "/" + energonItem.MaxValue.ToString("N0");

			int energonValue = UserProfileManager.Instance.UserProfile.CurrentEnergon(energonItem);
			// The button is enabled only while energon is below MaxValue - 9. With a MaxValue of
			// 100, it is on at 90 and off at 91.
			addEnergonButton.Enable(energonValue < energonItem.MaxValue - 10 + 1);
		}

		hardCurrencyLabel.text = MobagePurchaseManager.Balance.ToString("N0");
		int giftCount = UserProfileManager.Instance.UserProfile.GiftInbox.Count;
		notification.gameObject.SetActive( giftCount > 0 );
		notification.text = string.Format( "{0}", giftCount );
	}

	public IEnumerator EnergonTimer(ThriftDataModel.Item energon)
	{
		// Gives the seconds until the bar is full: missing units times RechargeRate, minus the
		// time since the last recharge, all divided by 1000. For example, with a max of 100, a
		// current value of 95, a rate of 60000 and 20000 elapsed, the result is 280 s, shown as
		// 00:04:40.
		float timeRemaining = ((energonItem.MaxValue - UserProfileManager.Instance.UserProfile.CurrentEnergon(energonItem)) * ((float)energonItem.RechargeRate) - UserProfileManager.Instance.UserProfile.TimeDifferenceFromLastRecharge()) / 1000;
		if(timeRemaining > 0)
		{
			energonTimer.gameObject.SetActive(true);
			float timeGap = 1f;
			int hours = 0;
			int mins = 0;
			int sec = 0;

			while(timeRemaining >= 0.0f)
			{
				// Splits the whole seconds into clock parts. For example, 3725 gives 1 hour, 2
				// minutes and 5 seconds.
				sec = (int)timeRemaining % 60;
				mins = ((int)timeRemaining / 60) % 60;
				hours = ((int)timeRemaining / 3600) % 60;

				// On the last tick the parts reach zero while timeRemaining is still below 1, so
				// the label is hidden but the loop yields one more time.
				if (hours <= 0 && mins <= 0 && sec <= 0)
				{
					energonTimer.gameObject.SetActive(false);
				}
				energonTimer.text = hours.ToString("D2") + ":" + mins.ToString("D2") + ":" + sec.ToString("D2");
				energonProgressBar.value = UserProfileManager.Instance.UserProfile.NormalizedCurrentEnergon(energonItem);
				energonLabel.text = UserProfileManager.Instance.UserProfile.CurrentEnergon(energonItem).ToString("N0") + "/" + energonItem.MaxValue.ToString("N0");

				int energonValue = UserProfileManager.Instance.UserProfile.CurrentEnergon(energonItem);
				addEnergonButton.Enable(energonValue < energonItem.MaxValue - 10 + 1);
				yield return new WaitForSeconds(timeGap);
				// Counts down one second per tick, and the loop exits once the value goes
				// negative.
				timeRemaining -= timeGap;
			}
		}
		// Also runs when the bar is already full and timeRemaining is not positive.
		energonTimer.gameObject.SetActive(false);
	}

	public void OnMenuButton()
	{
		overlayMenu.show();
	}
	
	public void OnAddCurrencyButton()
	{
		MobagePurchaseManager.ShowMobageBankPage( 
			delegate (MobagePurchaseManager.Result result)
			{
				if (result == MobagePurchaseManager.Result.Success)
				{
					// The hard-currency label is refreshed only when the purchase succeeds. Other
					// results leave it as it was.
					hardCurrencyLabel.text = MobagePurchaseManager.Balance.ToString("N0");
				}
			}
		);
	}

	public void OnAddSoftCurrencyButton()
	{
		PopupManager.Show( new StoreCurrencySceneModel() { scene = SceneRegistry.Scene.StoreCurrency } );
	}

	public void OnStoreButton()
	{
		StoreSceneModel model = new StoreSceneModel();
		SceneTransitionManagerHelper.PushToScene(SceneRegistry.Scene.Store, model);
	}
	
	public void OnGearButton()
	{
		StoreGachaSceneModel model = new StoreGachaSceneModel();
		SceneTransitionManagerHelper.PushToScene(SceneRegistry.Scene.StoreGacha, model);
	}

	public void OnAddEnergonButton()
	{
		int energonValue = UserProfileManager.Instance.UserProfile.CurrentEnergon(energonItem);
		// Uses the same threshold as the button state, so a click near full energon does not open
		// the popup.
		if(energonValue < energonItem.MaxValue - 10 + 1)
		{
			EnergonRechargePopupModel model = new EnergonRechargePopupModel();
			PopupManager.Show(model);
		}
	}

	/// <summary>
	/// Exactly one of the two right-hand panels is active at a time.
	/// </summary>
	void RightPartActive( bool enable )
	{
		RightPart.SetActive( enable );
		RightPart2.SetActive( !enable );
	}

	public void SceneTransitionInCallback(SceneModel model)
	{
		// Store marks tabs[1] as pressed, and the gacha scenes mark tabs[0]. Any other scene shows
		// RightPart and leaves currentTab as it is.
		if ( model._scene == SceneRegistry.Scene.Store )
		{
			RightPartActive( false );
			SetCurrentTab( tabs[1] );
		}
		else if ( model._scene == SceneRegistry.Scene.StoreGacha || model._scene == SceneRegistry.Scene.StoreGachaOffer )
		{
			RightPartActive( false );
			SetCurrentTab( tabs[0] );
		}
		else
		{
			RightPartActive( true );
		}
	}

	public void SetCurrentTab( GameObject curTab )
	{
		// Choosing the tab that is already current does nothing.
		if ( currentTab != curTab )
		{
			// The previous tab is restored only if one exists, so the first call just styles the
			// new tab. Each tab needs "BG" and "Icon" children.
			if ( curTab != null && currentTab != null )
			{
				// change the current tab back to normal
				ButtonController btnController = currentTab.GetComponent< ButtonController >();
				btnController.Enable( true );
				UISprite BG = currentTab.transform.FindChild( "BG" ).GetComponent< UISprite >();
				BG.color = tabNormalColor;
				UISprite Icon = currentTab.transform.FindChild( "Icon" ).GetComponent< UISprite >();
				Icon.color = tabTextColor;
				UILabel Label = currentTab.GetComponentInChildren< UILabel >();
				Label.color = tabTextColor;
			}

			currentTab = curTab;
			// change the new tab to be the current tab
			ButtonController newBtnc = currentTab.GetComponent< ButtonController >();
			// The current tab's button is disabled so it cannot be pressed again, and it is
			// re-enabled when another tab takes its place.
			newBtnc.Enable( false );
			UISprite nBG = currentTab.transform.FindChild( "BG" ).GetComponent< UISprite >();
			nBG.color = tabPressedColor;
			UISprite nIcon = currentTab.transform.FindChild( "Icon" ).GetComponent< UISprite >();
			nIcon.color = Color.white;
			UILabel nLabel = currentTab.GetComponentInChildren< UILabel >();
			nLabel.color = Color.white;
		}
	}
}

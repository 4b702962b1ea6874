/*
 * Runs the review step after the gacha reveal. It shows any purchase bonus popup, moves the camera
 * to its end pose, then lets the player step through the unlocked gear with left and right buttons
 * while the stat panel, pedestal glow and received counter follow the current item. currentIndex
 * starts at the last item, left raises it and right lowers it. MoveGear disables both buttons,
 * updates the UI, waits for the gear to slide and then enables only the buttons that keep the
 * index in range.
 */
using UnityEngine;
using System.Collections;

public class ReviewPhase : MonoBehaviour
{
	public GameObject statContainer;
	public GearModelsHolder gearModels;
	public ButtonController leftButton;
	public ButtonController rightButton;
	public RarityController gearRarityController;
	public UILabel recievedCount;
	public float cameraMoveTime;
	public Transform endCamPos;
	public Transform cam3DTransform;
	public float gearTranslateTime;
	private int currentIndex;
	public GameObject pedestalSpinner;
	public RarityColorHolder rarityColor;
	public GearDetailStatsContainer gearStats;

	public void OnRightButtonPressed()
	{
		--currentIndex;
		StartCoroutine(MoveGear());
	}

	public void OnLeftButtonPressed()
	{	
		++currentIndex;
		StartCoroutine(MoveGear());
	}

	public void OnContinueButtonPressed ()
	{		
		SceneTransitionManagerHelper.PopScene();
	}
	
	private void Start ()
	{	
		// The cast to object makes this a plain reference check that bypasses any overloaded
		// equality.
		if((object)(gearModels.bonusItems) != null)
		{
			Debug.LogWarning("Loading gacha bonus scene!  bonusItems: " + gearModels.bonusItems.Count);
			PopupManager.Show(
				new GachaBonusPopupModel
				{
					bonusItems = gearModels.bonusItems, 
					scene = SceneRegistry.Scene.GachaBonusPopup, 
					title = "PURCHASE BONUS RECEIVED!", 
					leftLabel = string.Empty, 
					rightLabel = "OK"
				});
		}
		
		gearModels.CheckForGiftsAndNotify();
		
		foreach (GachaRevealObject unlocked in gearModels.UnlockedGearList)
		{
			HierarchyExtensions.SetChildrenActiveRecursively(unlocked.proxy.gameObject, true);
		}
		
		
		gearRarityController.gameObject.SetActive (true);
		
		StartCoroutine (LazyStart ());
	}
	
	private IEnumerator LazyStart()
	{	
		float totalTime = 0f;
		Vector3 startPos = cam3DTransform.position;
		Quaternion startRot = cam3DTransform.rotation;
		
		Vector3 endPos = endCamPos.position;
		Quaternion endRot = endCamPos.rotation;
		
		// On the last frame the ratio can pass 1, but both Lerp calls clamp it, so the camera ends
		// exactly at the end pose.
		while(totalTime <= cameraMoveTime)
		{
			totalTime += Time.deltaTime;
			cam3DTransform.position = Vector3.Lerp(startPos, endPos, totalTime/cameraMoveTime);
			cam3DTransform.rotation = Quaternion.Lerp(startRot, endRot, totalTime/cameraMoveTime);				
			yield return null;
		}
		
		currentIndex = gearModels.UnlockedGearList.Length - 1;
		
		statContainer.SetActive (true);
		
		// With fewer than two items there is nothing to browse, so both buttons stay hidden.
		if(gearModels.UnlockedGearList.Length < 2)
		{
			this.leftButton.gameObject.SetActive(false);
			this.rightButton.gameObject.SetActive(false);
		}
		
		StartCoroutine (MoveGear ());
	}
	
	private void UpdateUI()
	{
		GachaRevealObject gear = gearModels.UnlockedGearList[currentIndex];
		gearStats.SetType(gear.typeId);
		gearStats.UpdateContainer(gear);
		if(gear.typeId == ThriftProtocol.ItemType.RangedWeapon)
		{
			gearStats.SetRateOfFire(gear.rateOfFire);
		}
		
		// Hides the rate-of-fire row whenever the value is zero or less, even for a ranged item.
		if(gear.rateOfFire <= 0)
		{
			gearStats.HideRateOfFire();
		}
		
		pedestalSpinner.renderer.materials[0].SetColor("_Glow", rarityColor.GetColorForRarity(gear.rarity));
		// For example, five items show 1/5 at index 4 and 5/5 at index 0.
		recievedCount.text = (gearModels.UnlockedGearList.Length - currentIndex) + "/" + gearModels.UnlockedGearList.Length;
	}
	
	private IEnumerator MoveGear()
	{
		leftButton.Enable (false);
		rightButton.Enable (false);
		
		UpdateUI();
		yield return StartCoroutine (gearModels.OffsetGear (currentIndex, gearTranslateTime));
		
		DisableButtonsBasedOnIndex ();
	}
	
	private void DisableButtonsBasedOnIndex()
	{	
		// With a single item neither button is enabled again.
		if (gearModels.UnlockedGearList.Length > 1)
		{	
			if(currentIndex == 0)
			{
				leftButton.Enable (true);
				return;
			}
			else if(currentIndex == (gearModels.UnlockedGearList.Length - 1))
			{
				rightButton.Enable (true);
				return;
			}
		
			rightButton.Enable (true);
			leftButton.Enable (true);
		}
	}
}

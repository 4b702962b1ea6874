/*
 * Shows each unlocked gacha item in turn with a rarity effect, sound and pedestal glow, holds it
 * for displayWaitTime, then slides the next item into place. A skip button appears once the
 * speed-up delay has run out and sets both timings to zero for the rest of the reveal. After the
 * last item it disables itself, enables nextPhase and resets the time scale to 1.
 */
using UnityEngine;
using System.Collections;

public class RevealPhase : MonoBehaviour
{
	public RarityController revealEffect;
	public GearModelsHolder gearModels;
	public MonoBehaviour nextPhase;
	public GameObject skipButton;
	public GameObject pedestalSpinner;
	public RarityColorHolder rarityColor;
	public float displayWaitTime;
	public float interactionSpeedup;
	public float waitTimeForSpeedupDetect = 0f;
	public float gearTranslateTime;
	
	public GachaRevealAudioController audioController;
	
	// Use this for initialization
	private void Start () 
	{
		revealEffect.gameObject.SetActive (true);
		
		foreach(GachaRevealObject unlocked in gearModels.UnlockedGearList)
		{
			// The item models are made visible before the reveal coroutine starts showing them.
			HierarchyExtensions.SetChildrenActiveRecursively(unlocked.proxy.gameObject, true);
		}
		
		StartCoroutine (RevealAllAnimation ());
	}
	
	private void Update()
	{
		// With the default of zero, the skip button appears on the first frame.
		if (waitTimeForSpeedupDetect > 0f) 
		{
			waitTimeForSpeedupDetect -= Time.deltaTime;
		}
		else
		{
			if(!skipButton.activeSelf)
				skipButton.SetActive(true);
		}
	}
	
	
	private void OnSkipButtonPressed () 
	{
		gearTranslateTime = 0f;
		displayWaitTime = 0f;
		skipButton.SetActive (false);
	}
	
	private IEnumerator RevealAllAnimation()
	{		
		for (int index = 0; index < gearModels.UnlockedGearList.Length; index++) 
		{
			GachaRevealObject gear = gearModels.UnlockedGearList[index];
			
			revealEffect.SetRarity (gear.rarity);
			GameObject revealObject = revealEffect.CurrentRarityObject;
			audioController.PlayRaritySfx(gear.rarity);
			revealObject.particleSystem.Play ();

			pedestalSpinner.renderer.materials[0].SetColor("_Glow", rarityColor.GetColorForRarity(gear.rarity));
			
			float timer = 0f;
			// displayWaitTime is read on every frame, so a skip during the wait ends it on the
			// next frame.
			while(timer < displayWaitTime)
			{
				timer += Time.deltaTime;
				yield return null;	
			}
			
			// No slide follows the last item, so it stays in place when the next phase takes over.
			if (index == (gearModels.UnlockedGearList.Length - 1))
				break;
			
			yield return StartCoroutine (gearModels.OffsetGear (index + 1, gearTranslateTime));
		}
		
		revealEffect.gameObject.SetActive (false);
		skipButton.SetActive(false);
		
		enabled = false;
		nextPhase.enabled = true;
		Time.timeScale = 1f;
	}
}

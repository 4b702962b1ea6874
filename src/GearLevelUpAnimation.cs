/*
 * Plays a level-up effect made of an optional spin of the gear's rigidbody and a particle burst
 * for the given rarity, and hides the rarity object again once animationTime has passed.
 */
using UnityEngine;

public class GearLevelUpAnimation : MonoBehaviour 
{
	public float animationTime;
	public RarityController rarityController;
	public float upgradeAnimTorque;
	
	private float animTimeLeft;
	
	// Use this for initialization
	void Start () {
		rarityController.gameObject.SetActive(false);
	}

	public void PlayLevelUpAnim(int rarity, Rigidbody gearRotate = null)
	{
		if(gearRotate != null)
		{
			gearRotate.AddTorque(0, upgradeAnimTorque, 0);
		}
		
		rarityController.gameObject.SetActive(true);
		rarityController.SetRarity(rarity);
		rarityController.CurrentRarityObject.GetComponentInChildren<ParticleSystem>().Play();
		animTimeLeft = animationTime;
	}
	
	// Update is called once per frame
	private void Update () 
	{
		// The countdown keeps running while it is zero or more, so the object hides on the first
		// frame after the value goes negative.
		if(animTimeLeft >= 0)
		{
			animTimeLeft -= Time.deltaTime;
		}
		else if(rarityController.gameObject.activeSelf)
		{
			rarityController.gameObject.SetActive(false);
		}
	}
}

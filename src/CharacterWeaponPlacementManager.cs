/*
 * Attaches a character's melee and ranged weapons to their mount points and switches them on or
 * off together. Initialize must run before the other methods, since HideWeapons and ShowAllWeapons
 * use both weapon references without null checks.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterWeaponPlacementManager : MonoBehaviour {
    public Transform					meleeWeaponAttach;
    public Transform					rangedWeaponAttach;
    public GameObject					meleeWeapon;
    public GameObject					rangedWeapon;
	
	// In-game list of weapons we want to change mid-gameplay
	public List<GameObject>				testWeapons = new List<GameObject>();
	
	public void Initialize (GameObject meleeWeapon, GameObject rangedWeapon) {
		// turn off all the test weapons
		foreach (GameObject weapon in testWeapons) {
			weapon.SetActive(false);
		}
		
		this.meleeWeapon = meleeWeapon;
		// Each weapon's transform is passed to MakeChild on its attach point before being shown.
		meleeWeaponAttach.transform.MakeChild(meleeWeapon.transform);
		meleeWeapon.SetActive(false);
		
		this.rangedWeapon = rangedWeapon;
		rangedWeaponAttach.transform.MakeChild(rangedWeapon.transform);
		rangedWeapon.SetActive(false);
		
		ShowAllWeapons();
				    
    }
	
	private void Update () {
		
	}

	/// <summary>
	/// Returns the GunController's weaponHook transform, or null when there is no ranged weapon or
	/// it has no GunController.
	/// </summary>
	public Transform GetMuzzlePoint () {
		return (rangedWeapon != null && rangedWeapon.GetComponent<GunController>() != null)? 
			rangedWeapon.GetComponent<GunController>().weaponHook.transform : null;
	}
	
	/// <summary>
	/// Both weapons stay visible whichever one is used.
	/// </summary>
	public void UseMeleeWeapon () {
		ShowAllWeapons();
	}
    
    public void UseRangedWeapon () {
		ShowAllWeapons();
    }
	
	public void HideWeapons() {
		meleeWeapon.SetActive(false);
		rangedWeapon.SetActive(false);
	}
	
	public void ShowAllWeapons() {
		meleeWeapon.SetActive(true);
		rangedWeapon.SetActive(true);
	}
	
}

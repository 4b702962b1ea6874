using UnityEngine;

/// <summary>
/// One form (robot or alt) of an actor: its speed, where it is hit, its melee behaviours and its
/// ranged weapons. The primary ("CMS", server-tuned) weapon is attached at weaponHook by the
/// spawner; a built-in ranged weapon of the form serves as the secondary one.
/// </summary>
public class CharacterFormInfo : MonoBehaviour
{
	public CharacterForm form;
	public float speed;
	public GameObject hitTarget;
	public Transform weaponHook;

	[HideInInspector]
	public EnemyWeaponRanged secondaryWeapon;

	GameObject attachedWeapon;
	CombatBehavior[] behaviors;

	/// <summary>
	/// The melee behaviours under this form, inactive ones included; gathered on first use.
	/// </summary>
	public CombatBehavior[] combatBehaviors {
		get {
			if (behaviors == null) {
				behaviors = GetComponentsInChildren<CombatBehavior>(true);
			}
			return behaviors;
		}
	}

	public EnemyWeaponRanged CMSWeapon()
	{
		return attachedWeapon != null ? attachedWeapon.GetComponent<EnemyWeaponRanged>() : null;
	}

	/// <summary>
	/// Puts the weapon object at the form's hook, replacing (and destroying) any earlier one; null
	/// only removes it.
	/// </summary>
	public void AttachWeaponObject(GameObject weapon)
	{
		if (attachedWeapon != null) {
			attachedWeapon.transform.parent = null;
			Destroy(attachedWeapon);
		}
		attachedWeapon = weapon;
		if (weapon != null) {
			Utilities.ReparentTransformWRT(weaponHook != null ? weaponHook : transform, weapon.transform);
		}
	}
}

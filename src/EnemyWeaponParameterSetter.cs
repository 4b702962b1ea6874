/*
 * On enable, writes a fixed float to a named property of the current form's CMS or secondary
 * weapon.
 */
using UnityEngine;

public class EnemyWeaponParameterSetter : MonoBehaviour
{
    private Enemy enemy = null;

    public EnemyWeaponSelect	weaponSelect;
    private EnemyWeaponRanged	weapon = null;

    public string	property;
	public float	value;
	
    public void OnEnable()
    {
        // The enemy is searched for once and kept across enables.
        if (enemy == null)
        {
            enemy = Utilities.GetComponentInParents<Enemy>(transform);
        }
        // The weapon is resolved only while none is cached, so later enables reuse it without
        // reading curFormInfo again.
        if (enemy != null
        &&  enemy.curFormInfo != null
        &&  weapon == null)
        {
            switch (weaponSelect)
            {
                case EnemyWeaponSelect.CMS:
                    weapon = enemy.curFormInfo.CMSWeapon();
                    break;
                case EnemyWeaponSelect.Secondary:
                    weapon = enemy.curFormInfo.secondaryWeapon;
                    break;
            }
        }
        if (weapon != null)
        {
            PropertyQuery.SetPropValue(weapon, property, value);
        }
    }
}

/*
 * In Awake, finds the enemy's form entry that matches form and picks its CMS or secondary weapon.
 * It then writes the parsed tuning value to a named property on that weapon.
 */
using UnityEngine;

public class EnemyTuningWeaponProperty : EnemyTuningBase
{
    public string tuningKey;
    public CharacterForm form;
    public EnemyWeaponSelect weaponSelect;
    public string property;

    public void Awake()
    {
        EnemyTuningData enemyTuningData = Utilities.GetComponentInParents<EnemyTuningData>(transform);
        if (enemyTuningData != null)
        {
            Enemy enemy = Utilities.GetComponentInParents<Enemy>(transform);
            if (enemy != null)
            {
                // The weapon comes from the entry whose form matches the chosen form.
                foreach (var info in enemy.characterForms)
                {
                    if (info.form == form)
                    {
                        EnemyWeaponRanged weapon = null;
                        // The weapon choice depends only on weaponSelect; the tuning key and
                        // property are the same for either weapon.
                        switch (weaponSelect)
                        {
                            case EnemyWeaponSelect.CMS:
                                weapon = info.CMSWeapon();
                                break;
                            case EnemyWeaponSelect.Secondary:
                                weapon = info.secondaryWeapon;
                                break;
                        }
                        // The lookup runs only after a matching form is found, so an enemy with no
                        // such form never queries the key and logs no error.
                        string      value = enemyTuningData.GetTuningValueForKey(tuningKey);
                        if (value == null)
                        {
                            // A missing key ends the whole Awake, not just this entry.
                            return;
                        }
                        float       floatValue = (float)System.Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
                        PropertyQuery.SetPropValue(weapon, property, floatValue);
                        // Only the first entry with a matching form is tuned; any later matches
                        // are ignored.
                        break;
                    }
                }
            }
        }
    }
}

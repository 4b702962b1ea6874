/*
 * Computes and applies damage between the player and enemies. AttackEnemy passes the attack
 * through FinalizeAttack, which scales damage by weapon affinity, and hands the result to the
 * enemy. It then applies a knockback built by CalulateKnockBack from the player's position.
 * AttackPlayer scales incoming damage by the affinity of the equipped armor before the player
 * takes it.
 */
using UnityEngine;

public class Battle
{
    /// <summary>
    /// Holds the result of the most recent FinalizeAttack call. Each call replaces it with a fresh
    /// clone of the incoming info.
    /// </summary>
    static AttackInfo finalDamageInfo = new AttackInfo();

    public static void AttackEnemy(Enemy target, AttackInfo info)
    {
        target.TakeDamage(FinalizeAttack(target, info));
        // Knockback needs both a knockback-enabled enemy and a nonzero targetVector. A zero vector
        // means no knockback, even when OverrideKnockback is set.
        if (target.KnockBackEnabled && info.targetVector.magnitude != 0f)
        {
            PlayerController playerController = PlayerController.instance;
            Vector3 targetVec = CalulateKnockBack(playerController.transform.position, target.transform.position, info);
            // Subtracting the current velocity makes the push steer the enemy toward the computed
            // vector instead of stacking on its motion. For example, vector (20,0,50), velocity
            // (0,0,10) and scalar 0.5 give (10,0,20).
            Vector3 finalKnock = (targetVec - target.rigidbody.velocity) * info.KnockBackScalar;
            target.TakeKnockBack(finalKnock);
        }
    }

    public static void AttackPlayer(AttackInfo info)
    {
        PlayerController play = PlayerController.instance;
        float damageAmount = info.damageAmount;
        int matchingAffinityId = info.affinityId;

        int armorAffinityId = -1;
        ThriftDataModel.Armor armorDef = Singleton<DataModelManager>.Instance.DataModel.ArmorDefinitionForId(play.currentGear.armor.DefinitionId);

        if (armorDef != null)
        {
            armorAffinityId = armorDef.AffinityId;
            // An affinity id of 0 or less means none. Damage scales only when the attack's
            // positive id equals the armor's, so 10 damage with weight 1.5 becomes 15.
            if (matchingAffinityId > 0 && armorAffinityId == matchingAffinityId)
            {            
                float weaponMultiplier = (float)armorDef.AffinityWeight;
                damageAmount = damageAmount * weaponMultiplier;
            }
        }
        // Writes back into the caller's info object, so the caller also sees the scaled amount.
        info.damageAmount = damageAmount;
        play.TakeDamage(info);
    }

    public static AttackInfo FinalizeAttack(Enemy target, AttackInfo info)
    {
        ThriftDataModel.DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;

        // Cloning leaves the caller's info untouched. MatchedAffinity stays -1 unless the match
        // below succeeds.
        finalDamageInfo = (AttackInfo)info.Clone();
        finalDamageInfo.MatchedAffinity = -1;
        float damageAmount = info.damageAmount;
        float multiplier = 1f;

        int affinityId = -1;
        switch (info.damageType)
        {
            case DamageSourceType.Melee:
            {
                ThriftDataModel.WeaponMelee weaponDef = dataModel.MeleeWeaponDefinitionForId(info.weaponId);
                if (weaponDef != null)
                {
                    affinityId = weaponDef.AffinityId;
                    multiplier = (float) weaponDef.AffinityWeight;
                }
                break;
            }
            case DamageSourceType.Projectile:
            case DamageSourceType.Continuous:
			{
				PlayerController player = PlayerController.instance;
				// Projectile and Continuous attacks add the character's DpRanged before the
				// multiplier, so the bonus is scaled too; Melee adds nothing.
				damageAmount += player.activeCharacter.DpRanged;

                ThriftDataModel.WeaponRanged weaponDef = dataModel.RangedWeaponDefinitionForId(info.weaponId);
                if (weaponDef != null)
                {
                    affinityId = weaponDef.AffinityId;
                    multiplier = (float) weaponDef.AffinityWeight;                    
                }
                break;
            }
        }

        // For example, a projectile with 5 damage plus DpRanged 3 gives 8. Against a matching
        // affinity with weight 2, that becomes 16, and MatchedAffinity is recorded.
        if (affinityId > 0 && affinityId == target.affinityId)
        {
            damageAmount = damageAmount * multiplier;
            finalDamageInfo.MatchedAffinity = affinityId;
        }

        finalDamageInfo.damageAmount = damageAmount;

        return finalDamageInfo;
    }

    public static Vector3 CalulateKnockBack(Vector3 sourcePos, Vector3 targetPos, AttackInfo info)
    {
        Vector3 vectorToTarget = targetPos - sourcePos;
        // Angle of the source-to-target direction in the ground (XZ) plane, in radians within
        // -π..π.
        float angle = Mathf.Atan2(vectorToTarget.z, vectorToTarget.x);
        // Half-way vector
        float retAngle = angle * 0.5f + 1 / 4f * Mathf.PI;
        // Halving and adding π/4 maps the angle into -π/4..3π/4, and the clamp narrows it to
        // π/4..3π/4. The z component (sine) therefore stays at least about 0.707, pushing forward
        // in +z. A target straight ahead (π/2) gives x 0, z 1; one directly to the right (0) gives
        // about 0.707 each.
        retAngle = Mathf.Clamp(retAngle, 0.25f * Mathf.PI, 0.75f * Mathf.PI);

        float x = Mathf.Cos(retAngle);
        float y = 1; 
        float z = Mathf.Sin(retAngle);
        // Without override, the axes use fixed multipliers of 20 sideways, 0 up and 50 forward.
        // With override, targetVector supplies all three; since y is 1, the result's y equals
        // yMult.
        float xMult = info.OverrideKnockback ? info.targetVector.x : 20f;
        float yMult = info.OverrideKnockback ? info.targetVector.y : 0f;
        float zMult = info.OverrideKnockback ? info.targetVector.z : 50f;
        Vector3 vec = new Vector3(x * xMult, y * yMult, z * zMult);

        return vec;
    }
}

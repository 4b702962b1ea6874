/*
 * Gives the player a rate-of-fire burst paid for from an energy bar running from 0 to 1. Fire is
 * allowed only on a full bar; it divides the shoot behaviour's fireRate by rofMultiplier and
 * starts shooting. Update drains the bar while shooting and refills it otherwise, ending the burst
 * at empty, and kills add energy between bursts. The UI override reads CapacityPerc for the
 * special bar.
 */
using UnityEngine;

[RequireComponent(typeof(UIOverride))]
[RequireComponent(typeof(InputOverride))]
public class RateOfFireSpecial : MonoBehaviour
{
    private const float totalCapacity = 1f;

    public float timeToFill, timeToDrain, rofMultiplier;
    public float fillPercForKill = 0.1f;

    private float currentCapacity;
    private float originalROF = -1;
    private bool shooting;

    private PlayerShootBehavior shootBehavior;

    private void Awake()
    {
        currentCapacity = totalCapacity;

        InputOverride input = GetComponent<InputOverride>();
        input.onSpecialStart = Fire;
        input.onSpecialEnd = StopFiring;

        UIOverride ui = GetComponent<UIOverride>();
        ui.specialBarFill = CapacityPerc;
    }

    private void Start()
    {
        Singleton<EventObserver>.Instance.AddEnemyKillDelegate(EnemyKilled);

        shootBehavior = PlayerController.instance.ShootBehavior;
    }

    public bool Fire()
    {
        if (currentCapacity < totalCapacity)
        {
            return false;
        }

        // The current rate is saved for StopFiring to restore; with fireRate 0.5 and rofMultiplier
        // 2 the burst uses 0.25.
        originalROF = shootBehavior.fireRate;

        shootBehavior.fireRate = originalROF / rofMultiplier;

        PlayerController.instance.StartShooting();

        shooting = true;

        return true;
    }

    public bool StopFiring()
    {
        // Only a running burst can be stopped; originalROF then holds the rate saved by Fire.
        if (!shooting)
        {
            return false;
        }

        shootBehavior.fireRate = originalROF;

        PlayerController.instance.StopShooting();

        shooting = false;

        return true;
    }

    private void Update()
    {
        if (shooting)
        {
            // timeToDrain is seconds from full to empty: with 4, each second removes 0.25.
            float percToDrain = Time.deltaTime / timeToDrain;
            float capacityToDrain = totalCapacity * percToDrain;

            currentCapacity -= capacityToDrain;

            if (currentCapacity <= 0)
            {
                currentCapacity = 0;
                StopFiring();
            }
        }
        else
        {
            // Refilling takes timeToFill seconds from empty and is clamped at 1.
            float percToFill = Time.deltaTime / timeToFill;
            float capacityToFill = totalCapacity * percToFill;

            currentCapacity += capacityToFill;
            currentCapacity = Mathf.Min(currentCapacity, totalCapacity);
        }
    }

    public float CapacityPerc()
    {
        return currentCapacity / totalCapacity;
    }

    #region Events

    public void EnemyKilled(Enemy target, AttackInfo damage)
    {
        // Kills add energy only between bursts; with fillPercForKill 0.1, ten kills fill an empty
        // bar.
        if (!shooting)
        {
            currentCapacity += fillPercForKill * totalCapacity;
            currentCapacity = Mathf.Min(currentCapacity, totalCapacity);
        }
    }

    private void OnDestroy()
    {
        // Unregistering keeps the observer from calling into a destroyed component.
        Singleton<EventObserver>.Instance.RemoveEnemyKillDelegate(EnemyKilled);
    }

    #endregion
}

/*
 * Replaces the default death sequence: it hides the boss bar, waits a fixed ten seconds, then
 * calls the delegate. It spawns no drops, effect or shrink, and does nothing when the object is
 * inactive.
 */
using System.Collections;
using UnityEngine;

public class GalvatronDeathBehavior : DeathBehavior
{

    public override void StartDeath(DeathDelegate deathDelegate)
    {
        if (gameObject.activeSelf)
        {
            StartCoroutine(GalvatronDeathCoroutine(deathDelegate));
        }
    }

    IEnumerator GalvatronDeathCoroutine(DeathDelegate deathDelegate)
    {
        PlayerController.instance.uiController.HideBossBar();

        yield return new WaitForSeconds(10f);

        if (deathDelegate != null)
        {
            deathDelegate();
        }

        yield break;
    }
}

/*
 * Runs the default enemy death as a coroutine. It stops movement, frees the rigidbody, waits
 * deathDelay, spawns the enemy's drops and the death effect, and shrinks the object over
 * collapseTime. It then calls the delegate so the caller handles removal; subclasses override
 * StartDeath with their own sequences.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Enemy))]
public class DeathBehavior : MonoBehaviour
{
    public DieEffect effect;

    private float deathDelay = 0.25f;

    // Shrink enemy for these many seconds
    private float collapseTime = 0.2f;

    public virtual void StartDeath(DeathDelegate deathDelegate)
    {
        // Coroutines cannot start on an inactive object, so in that case nothing runs and the
        // delegate is never called.
        if (gameObject.activeSelf)
        {
            
            StartCoroutine(DeathCoroutine(deathDelegate));
        }
    }

    IEnumerator DeathCoroutine(DeathDelegate deathDelegate)
    {
        Mover mover = GetComponent<Mover>();
        if (mover != null)
        {
            mover.moverEnabled = false;
        }
        // Clearing the constraints lets physics move and rotate the body freely during the delay.
        rigidbody.constraints = RigidbodyConstraints.None;

        yield return new WaitForSeconds(deathDelay);

        if (CollectibleGenerator.instance != null)
        {
            Enemy enemy = GetComponent<Enemy>();
            CollectibleGenerator.instance.GenerateCollectiblesFromData(enemy.Drops, enemy.transform.position);
        }

        if (effect != null)
        {
            effect.Fire(transform.position);
        }

        // Make enemies collapse once killed.
        Vector3 originalScale = transform.localScale;
        float elapsedTime = 0f;
        while (elapsedTime <= collapseTime)
        {
            elapsedTime += Time.deltaTime;
            // The factor falls from near 1 toward 0; at 0.1 seconds of a 0.2-second collapse, the
            // scale is half the original.
            float factor = (collapseTime - elapsedTime) / collapseTime;
            transform.localScale = originalScale * factor;
            yield return 0;
        }

        // Allow the enemy to own the destruction
        if (deathDelegate != null)
        {
            deathDelegate();
        }

        yield break;
    }
}

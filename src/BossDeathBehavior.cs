using System.Collections;
using UnityEngine;

public class BossDeathBehavior : DeathBehavior
{

    public override void StartDeath(DeathDelegate deathDelegate)
    {
        if (gameObject.activeSelf)
        {
            StartCoroutine(BossDeathCoroutine(deathDelegate));
        }
    }

    IEnumerator BossDeathCoroutine(DeathDelegate deathDelegate)
    {
        // Wait until we're in the dying animation
        BossAnimationController animationController = GetComponent<BossAnimationController>();
        // Both the current and next states are checked, so a transition into "defeated" counts.
        AnimatorStateInfo stateInfoCur = animationController.botAnimator.GetCurrentAnimatorStateInfo(0);
        AnimatorStateInfo stateInfoNext = animationController.botAnimator.GetNextAnimatorStateInfo(0);

        // Hide the bottom bar while we show the dying animation instead of the normal boss bar
        PlayerController.instance.uiController.HideBossBar();

        // Wait one frame at a time until "defeated" is current or pending.
        while (!stateInfoCur.IsName("defeated") && !stateInfoNext.IsName("defeated"))
        {
            stateInfoCur = animationController.botAnimator.GetCurrentAnimatorStateInfo(0);
            stateInfoNext = animationController.botAnimator.GetNextAnimatorStateInfo(0);
            yield return 0;
        }

        // We are in the correct animation state, fire the death effect
        if (effect != null)
        {
            effect.Fire(transform.position);
        }

        // Wait until the defeated animation finishes
        while (stateInfoCur.IsName("defeated") || stateInfoNext.IsName("defeated"))
        {
            stateInfoCur = animationController.botAnimator.GetCurrentAnimatorStateInfo(0);
            stateInfoNext = animationController.botAnimator.GetNextAnimatorStateInfo(0);           
            yield return 0;
        }

        // Movement stops only after the animation, unlike the base death.
        Mover mover = GetComponent<Mover>();
        if (mover != null)
        {
            mover.moverEnabled = false;
        }

        if (deathDelegate != null)
        {
            deathDelegate();
        }

        yield break;
    }
}

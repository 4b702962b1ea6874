using UnityEngine;

/// <summary>
/// A series of camera effects.
/// </summary>
public class TimedCameraModSeries : MonoBehaviour
{
    /// <summary>
    /// Serializable so the effect list can be edited in the inspector.
    /// </summary>
    [System.Serializable]
    public struct EffectTimePair
    {
        public CameraMod effect;
        public float runTime;
    }

    /// <summary>
    /// Initial delay since the sequence was enabled before starting the first effect.
    /// </summary>
    public float startDelay;

    /// <summary>
    /// The list of effects.
    /// </summary>
    public EffectTimePair[] effects;

    /// <summary>
    /// The current run time since sequence was enabled.
    /// </summary>
    private float runTime;

    /// <summary>
    /// Index to the current effect running.
    /// </summary>
    private int idx;

    /// <summary>
    /// Time to run next effect.
    /// </summary>
    private float nextStopTime;

    /// <summary>
    /// Whether the initial delay is done.
    /// </summary>
    private bool delayDone;

    /// <summary>
    /// Re-enabling restarts the whole series from the start delay.
    /// </summary>
    void OnEnable()
    {
        runTime = 0.0f;
        idx = 0;
        nextStopTime = startDelay;
        delayDone = false;
    }

    void Update()
    {
        runTime += Time.deltaTime;

        // Are we done with the current effect?
        if (delayDone && (runTime >= nextStopTime) && (idx < effects.Length))
        {
            // Disable this component.
            effects[idx].effect.enabled = false;
            // Advancing past the last index leaves idx equal to Length, so later frames skip this
            // branch and the series stays finished.
            ++idx;
            StartNextEffect();
        }

        // Have we conquered the initial delay?
        else if (!delayDone && (runTime >= startDelay))
        {
            delayDone = true;
            StartNextEffect();
        }
    }

    /// <summary>
    /// Start the next effect if there are any.
    /// </summary>
    private void StartNextEffect()
    {
        // With an empty effects array nothing ever starts, but the delay still completes.
        if (idx >= effects.Length)
        {
            return;
        }

        // Start next effect
        effects[idx].effect.enabled = true;

        // Set the run time for the next stop
        nextStopTime = runTime + effects[idx].runTime;
    }
}

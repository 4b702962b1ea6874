/*
 * Tracks a kill streak and maps it to a combo multiplier from 1 to maxCombo. The streak loses one
 * kill each degradeTime seconds without a kill and never drops below zero. crossedComboThreshhold
 * is set whenever the combo value changes and is not cleared here.
 */
using UnityEngine;

public class ComboController : MonoBehaviour
{
    [HideInInspector]
    public int currCombo = 1;

    [HideInInspector]
    public int currKillCount = 0;
    public int maxCombo;
    public int maxKillStreak;
    public float degradeTime;

    private float currTime;
    [HideInInspector]
    public bool crossedComboThreshhold;

    void Start()
    {
        currTime = degradeTime;
    }

    void Update()
    {
        currTime -= Time.deltaTime;
        if (currTime < 0f)
        {
            currTime = degradeTime;

            currKillCount--;
            if (currKillCount < 0)
            {
                currKillCount = 0;
            }
        }
    }

    public void IncreaseKillCount(int amount)
    {
        currTime = degradeTime;
        currKillCount += amount;
        int lastCombo = currCombo;
        // Integer math caps the streak at maxKillStreak. For example, maxCombo 5, maxKillStreak 10
        // and 7 kills give 1 + 7*4/10 = 3, and 10 or more kills give 5.
        currCombo = 1 + Mathf.Min(currKillCount, maxKillStreak) * (maxCombo - 1) / maxKillStreak;
        if (lastCombo != currCombo)
        {
            crossedComboThreshhold = true;
        }
    }

    public void ResetComboCount()
    {
        currKillCount = 0;
        currCombo = 1;
    }
}

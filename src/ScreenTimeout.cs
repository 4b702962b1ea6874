/*
 * Keeps the screen awake for as long as any caller holds a request. DisableTimeout records the
 * existing timeout on the first request and returns a new ID. EnableTimeout releases an ID and
 * restores the recorded timeout once none remain.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * This is a singleton that manages requests for disabling sleep due to being "inactive"
 */

public class ScreenTimeout : Singleton<ScreenTimeout>
{
    private int originalScreenTimeout = 0;
    private int currentID = 1;
    private HashSet<int> timeoutIDs = new HashSet<int>();

    public int DisableTimeout()
    {
        if (timeoutIDs.Count == 0)
        {
            originalScreenTimeout = Screen.sleepTimeout;
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // IDs count up from 1 and are never reused.
        int getID = currentID;
        currentID++;
        timeoutIDs.Add(getID);

        return getID;
    }

    /// <summary>
    /// Removes one holder's ID. The saved timeout is restored only when no IDs remain.
    /// </summary>
    public void EnableTimeout(int disableID)
    {
        timeoutIDs.Remove(disableID);
        if (timeoutIDs.Count == 0)
        {
            Screen.sleepTimeout = originalScreenTimeout;
        }
    }
}

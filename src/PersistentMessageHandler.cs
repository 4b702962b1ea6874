/*
 * Keeps a set of pending message names that FSM transitions and interrupts poll. A message stays
 * until it is cleared or consumed by a check, and duplicate sends are dropped.
 */
using UnityEngine;
using System.Collections.Generic;

public class PersistentMessageHandler : MonoBehaviour
{
    List<string> messages = new List<string>();
    
    public void Awake()
    {
        if (messages == null) messages = new List<string>();
    }

    public void Clear()
    {
        messages.Clear();
    }

    public void SendPersistentMessage(string message)
    {
        // The list exists before Awake, so a send that arrives first is kept.
        if (messages != null && !messages.Contains(message))
        {
            messages.Add(message);
        }
    }

    /// <summary>
    /// With clearOnCheck, a true result also removes the message, so the next check returns false
    /// until it is sent again.
    /// </summary>
    public bool CheckMessage(string message, bool clearOnCheck)
    {
        if (messages.Contains(message))
        {
            if (clearOnCheck)
            {
                messages.Remove(message);
            }
            return true;
        }
        else
        {
            return false;
        }
    }
}

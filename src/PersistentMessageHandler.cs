using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds string flags that stay set until they are checked or cleared. A duplicate send is ignored.
/// </summary>
public class PersistentMessageHandler : MonoBehaviour
{
    List<string> messages;
    
    public void Awake()
    {
        messages = new List<string>();
    }

    public void Clear()
    {
        messages.Clear();
    }

    public void SendPersistentMessage(string message)
    {
        // The null check covers sends that arrive before Awake.
        if (messages != null && !messages.Contains(message))
        {
            messages.Add(message);
        }
    }

    /// <summary>
    /// Returns whether the message is set. When clearOnCheck is true, it also removes the message.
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

using UnityEngine;

public class SendPersistentMessage : MonoBehaviour {

    PersistentMessageHandler handler;
        
    public string message;

    void OnEnable()
    { 
        // quite a few things can activate or reinit this them, and we want to cache this after we need it.
        if (handler == null) {
            handler = Utilities.GetComponentInParents<PersistentMessageHandler>(transform);
        }

        // An empty message is never sent.
        if (handler != null && message != string.Empty)
        { 
            handler.SendPersistentMessage(message);
        }
    }
}

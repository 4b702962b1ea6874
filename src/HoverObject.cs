using UnityEngine;

public class HoverObject : MonoBehaviour {

    //For a luck little animation to trigger when the object reaches a set hover height
    public Animation floatAnimation;
    
    // Set to height above the XZ axis in Y co-ordinate that the object will float at
    public float hoverHeight = 2f;

    void Update()
    {
        // Once at or below the hover height, gravity and velocity are cleared so the pickup stops
        // and floats.
        if (transform.position.y <= hoverHeight)
        {
            // This should probably be managed by the CollectiblesGenerator(factory) and the ICacheable interface.   
            rigidbody.useGravity = false;
            rigidbody.velocity = Vector3.zero;
        
            // Start idle float animation if we add one...
            if (floatAnimation != null)
                floatAnimation.Play();
        }
    }
}

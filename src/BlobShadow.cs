using UnityEngine;

/// <summary>
/// Manages pointing the shadow object down at the ground from its transform position
/// </summary>
public class BlobShadow : MonoBehaviour {

    public GameObject shadowObject;
    
	void Start () 
    {
       
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	public void Update () 
    {
        if (shadowObject == null)
            return;

        Vector3 newShadowPosition;
        Vector3 thisTransform = gameObject.transform.position;

        // Fallback used when nothing is hit below: the shadow sits at world height 0.01.
        newShadowPosition = new Vector3(thisTransform.x, 0.01f, thisTransform.z);

        //Cast a ray downward to find the ground
        RaycastHit rayHit;
        // Only the Ground and Obstacle layers count, so the shadow never lands on characters or
        // other objects.
        if (Physics.Raycast(gameObject.transform.position, Vector3.down, out rayHit, Mathf.Infinity, (1 << Constants.Layers.Ground) | (1 << Constants.Layers.Obstacle)))
        {
            newShadowPosition = rayHit.point;
            // Lifted 0.01 above the hit point so the shadow does not z-fight with the surface.
            newShadowPosition.y += 0.01f;
        }

        shadowObject.transform.position = newShadowPosition;
    }
}

/*
 * Starts skid trails at each source when a rigidbody slides sideways or its speed jumps, and
 * releases them when skidding stops. Each Update computes this frame's skid flag. When it turns
 * on, a trail prefab is parented under every source with its SelfDestruct disabled. Once it is
 * off, the trails are reparented to this object's parent and their SelfDestruct is enabled. That
 * happens only after skidding has stayed off past minSkidTime, the object is airborne, or skid
 * marks are disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkidMarks : MonoBehaviour
{
	public GameObject skidMarkPrefab;
	public List<GameObject> skidSources;
	public float minSkidTime = 0.25f;
	
	private Rigidbody rb;
	private bool skidding;
	[HideInInspector] public bool enableSkidMarks;
	private float thisSkidTime;
	
	public float angleThreshold = 3;
	public float accelThreshold = 1.0f;
	private float prevVelocity;
	
	void Awake()
	{
		// Falls back to a rigidbody on a parent when this object has none.
		rb = rigidbody;
		if( rb == null )
			rb = Utilities.GetComponentInParents<Rigidbody>(transform.parent);
	}
	
	void Start()
	{
		skidding = false;
	}
	
	void Update()
	{
		bool skidding2 = false;
		bool cancel = false;

		if (enableSkidMarks)
		{
			// Sideways skidding
			if (rb.velocity != Vector3.zero)
			{
		        // Angle in degrees between the travel direction and the facing. For example, 5
		        // against the default threshold of 3 counts as a skid.
		        float angle = Quaternion.Angle(Quaternion.LookRotation(rb.velocity), 
											   Quaternion.LookRotation(rb.transform.forward));
		        if (angle > angleThreshold)
		       		skidding2 = true;
			}
			
			// Front/back skidding from braking/boost (done by comparing velocity at time t and t-1)
			float frameVelocity = rb.velocity.magnitude;
			// Speed change from one frame to the next, compared unscaled by frame time.
			float accel = frameVelocity - prevVelocity;
			if (accel > accelThreshold)
				skidding2 = true;
			prevVelocity = frameVelocity;
		
			// Cancel if in air
			if (transform.position.y > 0.1f)
			{
				// World height above 0.1 counts as airborne, which forces the trails to end.
				skidding2 = false;
				cancel = true;	// skid trail ends
			}
		}
		
	    if (skidding2)
		{
			if (!skidding)
			{
				// create a new skid mark at each skid source
				foreach (GameObject source in skidSources)
				{
					GameObject trail = Instantiate(skidMarkPrefab) as GameObject;
					trail.transform.parent = source.transform;
					trail.transform.localPosition = Vector3.zero;
					trail.transform.rotation = Quaternion.identity;
					
					SelfDestruct sd = trail.GetComponent<SelfDestruct>();
					if (sd) sd.enabled = false;
				}
				skidding = skidding2;
			}
		}
		else if (skidding)
		{
			// thisSkidTime grows only in frames without a skid. A gap shorter than minSkidTime
			// therefore keeps the current trails attached.
			if( !enableSkidMarks || cancel || thisSkidTime > minSkidTime )
			{
				thisSkidTime = 0;
				
				foreach( GameObject source in skidSources )
				{
					// Only the first TrailRenderer found under each source is released.
					TrailRenderer trail = source.GetComponentInChildren<TrailRenderer>();
					if( trail != null )
					{
						trail.transform.parent = transform.parent;
						SelfDestruct sd = trail.GetComponent<SelfDestruct>();
						if( sd )
							sd.enabled = true;
					}
				}
				skidding = skidding2;
			}
			else
			{
				thisSkidTime += Time.deltaTime;
			}
		}
	}
}

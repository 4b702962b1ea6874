/*
 * Leaves skid trails under each source while the object moves sideways quickly or its forward
 * speed rises sharply. Motion is measured from the change in position between frames. A trail
 * prefab is attached to every source when skidding starts. DetachSkidMarks later unparents the
 * trails and arms their SelfDestruct with a 2 second life. That happens once skidding has stayed
 * off past minSkidTime, the object is airborne, or skid marks are disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkidMarksPlayer : MonoBehaviour
{
	public GameObject skidMarkPrefab;
	public List<GameObject> skidSources;
	public float minSkidTime = 0.25f;
	
	private bool skidding;
	[HideInInspector] public bool enableSkidMarks;
	private float thisSkidTime;
	
	public float sideThreshold = 3;
	public float accelThreshold = 1.0f;
	
	private Vector3 prevPosition;
	private float prevVelocity;
	
	void Start()
	{
		skidding = false;
	}
	
	void Update()
	{
		bool skidding2 = false;
		bool cancel = false;

		foreach (GameObject source in skidSources)
		{
			// If any source is inactive, the whole Update is skipped, including the stored
			// previous position. The next measured change then spans several frames.
			if( !source.activeInHierarchy )
				return;
		}
		
		if (enableSkidMarks)
		{
			Vector3 vel = (transform.position - prevPosition);
			// Forward speed in units per second; moving 0.2 in z over 0.02 s gives 10.
			float aheadSpeed = vel.z / Time.deltaTime;
			// Going from 10 to 12 over 0.02 s gives 100, far above the default threshold of 1.
			float aheadAccel = (aheadSpeed - prevVelocity) / Time.deltaTime;
			float lateralSpeed = vel.x / Time.deltaTime;
			prevPosition = transform.position;
			prevVelocity = aheadSpeed;
			
			if (Mathf.Abs(lateralSpeed) > sideThreshold)
				skidding2 = true;	// sideskidding
			if (aheadAccel > accelThreshold)
		       	skidding2 = true;	// braking/boost

			// in the air
			if (transform.position.y > 0.1f)
			{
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
			if( !enableSkidMarks || cancel || thisSkidTime > minSkidTime )
			{
				thisSkidTime = 0;
				DetachSkidMarks();
				skidding = skidding2;
			}
			else
			{
				thisSkidTime += Time.deltaTime;
			}
		}
	}
	
	void DetachSkidMarks()
	{
		foreach (GameObject source in skidSources)
		{
			TrailRenderer trail = source.GetComponentInChildren<TrailRenderer>();
			if (trail != null) 
			{
				// A null parent leaves the trail at the scene root, so it stays where it was
				// drawn.
				trail.transform.parent = null;
				SelfDestruct sd = trail.GetComponent<SelfDestruct>();
				if (sd) 
				{
					sd.enabled = true;
					sd.life = 2.0f;
				}
			}
		}
	}
}

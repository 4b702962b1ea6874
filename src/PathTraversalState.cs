using UnityEngine;

public struct PathTraversalState
{	
	/**
 	 * Distance traversed on the path in cm.
 	 */
	public float distance;
}

/*
 * Counts life down each frame and destroys its object at zero or below.
 */
using UnityEngine;

public class SelfDestruct : MonoBehaviour
{
	public float life = 1;
	
	void Update()
	{
		life -= Time.deltaTime;
		if (life <= 0) {
			Destroy (this.gameObject);	
		}
	}
}

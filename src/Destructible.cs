/*
 * Swaps this object for its fractured version when something on the Player layer enters its
 * trigger, then explodes the pieces from the player's position with force 100.
 */
using UnityEngine;

public class Destructible : MonoBehaviour {
	public FracturedObject fracturedObject;
	
	void Awake() {

	}
	
	void OnTriggerEnter(Collider collider) {
		if (collider.gameObject.layer == LayerMask.NameToLayer("Player") && fracturedObject != null) {
			Debug.Log ("Destructible.OnTriggerEnter: Collision with player");
			gameObject.SetActive(false);
			fracturedObject.gameObject.SetActive(true);
			
			// Blow away!
			Vector3 contactPoint = collider.transform.position;
			fracturedObject.Explode(contactPoint, 100);
		}
	}
}

/*
 * After one second, stops emission on all child particle systems, shrinks the object to nothing
 * over a further 0.25 seconds, then destroys it.
 */
using UnityEngine;

public class Suicider : MonoBehaviour {
	
	private Vector3 originalScale;
	private bool disabled;
	private float life = 1;
	private float die = 0.25f;
	
	// Use this for initialization
	void Start () {
		originalScale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		life -= Time.deltaTime;
		
		if (life <= 0) {
			if (!disabled) {
				disabled = true;
				
				foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>()) {
					ps.enableEmission = false;
				}
			}
			
			// scale is 1 when life reaches 0 and 0.5 at -0.125. It drops below 0 once life passes
			// -0.25, which triggers Destroy.
			float scale = (die + life) / die;
			
			transform.localScale = originalScale * scale;
			
			if (scale < 0) {
				Destroy(gameObject);
			}
		}
	}
}

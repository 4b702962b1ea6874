/*
 * Base for enemy weapons. On Start it finds the owning Enemy up the hierarchy, the player's Actor
 * and the Enemy's Mover, then calls the virtual Initialize, which subclasses extend.
 */
using UnityEngine;

public class EnemyWeapon : MonoBehaviour {
	public GameObject tellObject;
	public float tellTime = 1.0f;
	public float attackTime = 1.0f;
	public float coolDownTime = 1.0f;
	protected Enemy enemy;
	protected Mover mover;
	protected Actor playerActor;
	protected float damage;
	protected bool attacking;
	protected float currentAttackTime;
	
	private void Start() {
		enemy = Utilities.GetComponentInParents<Enemy>(transform);
		playerActor = PlayerController.instance.gameObject.GetComponent<Actor>();
		mover = enemy.GetComponent<Mover>();
		
		Initialize();
	}
	
	public virtual void Initialize() {
		// Each Initialize restarts the weapon in the attacking state, with its timer at zero and
		// the tell hidden.
		attacking = true;
		currentAttackTime = 0;
		
		if (tellObject != null) {
			tellObject.SetActive(false);
		}
	}
	
	public virtual void SetDamage(float damage_) {
		damage = damage_;
	}
	
	public bool IsAttacking() {
		return attacking;
	}
}

/*
 * Spawns pooled particle effects from ParticleFactory in answer to animation callbacks, at this
 * transform, at a bound node or at a foot, and switches on the enemy's melee collider during a
 * swing. Start finds the Enemy above this object and the CombatBehaviorMelee below that Enemy, and
 * the melee and foot handlers depend on both. SetNextNode has to run before PlayBoundParticles,
 * because it picks which entry of boundNodes the effect attaches to.
 */
using UnityEngine;

public class EnemyAnimEvents : MonoBehaviour
{
	Enemy enemy;
	
	CombatBehaviorMelee melee;
	
	public Transform meleeRoot;
	public GameObject meleeFX;
	
	public Transform leftFoot;
	public GameObject[] leftFootImpactFX;
	
	public Transform rightFoot;
	public GameObject[] rightFootImpactFX;
	
	/// <summary>
	/// Index into boundNodes set by SetNextNode and read by PlayBoundParticles; it keeps its value
	/// between calls and starts at 0.
	/// </summary>
	int nextNodeIndex;
	
	public System.Collections.Generic.List<Transform> boundNodes = new System.Collections.Generic.List<Transform>();
	
	// Use this for initialization
	public void Start ()
	{
		
		// When no Enemy is found, melee stays null and OnEnableMelee does nothing.
		enemy = Utilities.GetComponentInParents<Enemy>(transform);
		if (enemy != null)
		{
			melee = enemy.GetComponentInChildren<CombatBehaviorMelee>();	
		}
	}
	
	// anim triggers: ShakeCamera Intensity
	
	private void ShakeCamera( float intensity )
	{
	}
	
	// anim triggers: PlayParticles Particle_System_Name
	private void PlayParticles(GameObject particleSys)
	{
		GameObject go = ParticleFactory.Instance.GetParticleSystem(particleSys);
		go.transform.position = transform.position;
	}
	
	// anim triggers: SetNextNode Number
	private void SetNextNode(int nodeIndex)
	{
		nextNodeIndex = nodeIndex;
	}
	
	// anim triggers: PlayBoundParticles Particle_System_Name
	private void PlayBoundParticles(GameObject particleSys)
	{
		// An index at or past the end of boundNodes, including any index when the list is empty,
		// spawns nothing.
		if (boundNodes.Count > nextNodeIndex) {
			GameObject go = ParticleFactory.Instance.GetParticleSystem(particleSys);
			// The object is parented first so that the local scale and position that follow are
			// measured from the node, which puts the effect at the node's origin and moves it with
			// the node.
			go.transform.parent = boundNodes[nextNodeIndex];
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
		}
	}
	
	// anim triggers: DashDamagePoint
	private void DashDamagePoint()
	{
		//default implementation (none...)
	}
	
	public void OnEnableMelee()
	{
		// This acts only while the collider is off, so repeated events during one swing spawn the
		// effect only once.
		if (melee && !melee.meleeCollider.enabled)
		{
			
			// If a CombatBehaviorMelee above this object reports that it is not attacking, the
			// event is ignored; if none is found, the collider is enabled anyway.
			CombatBehaviorMelee attackingMelee = Utilities.GetComponentInParents<CombatBehaviorMelee>(transform);
			if (attackingMelee && !attackingMelee.IsAttacking())
			{
				return;
			}
			
			melee.meleeCollider.enabled = true;
			
			if (meleeRoot && meleeFX)
			{
				GameObject particleSystemObject = ParticleFactory.Instance.GetParticleSystem(meleeFX, enemy);
				particleSystemObject.transform.position = meleeRoot.position;
				MatchPosition matchPosition = particleSystemObject.GetComponent<MatchPosition>();
				if (matchPosition)
				{
					matchPosition.MatchTransform(meleeRoot);
				}
			}
		}
		
	}
	
	public void OnLeftFootImpact(int fxIndex)
	{
		
		// Impacts count only when velocity.z is -5 or lower: at z = -3 the method returns, at z =
		// -8 it goes on.
		if (enemy.rigidbody.velocity.z > -5f)
		{
			return;
		}
		
		// An fxIndex past the end of the array is ignored.
		if (fxIndex < leftFootImpactFX.Length)
		{
			StartFootImpact(leftFoot.transform, leftFootImpactFX[fxIndex]);
		}
		
	}
	
	public void OnRightFootImpact(int fxIndex)
	{
		
		if (enemy.rigidbody.velocity.z > -5f)
		{
			return;
		}
		
		if (fxIndex < rightFootImpactFX.Length)
		{
			StartFootImpact(rightFoot.transform, rightFootImpactFX[fxIndex]);
		}
	}
	
	public void StartFootImpact( Transform sourceObject, GameObject fxPrefab )
	{
		
		if (sourceObject && fxPrefab)
		{
			GameObject partSys = ParticleFactory.Instance.GetParticleSystem( fxPrefab );
			partSys.transform.position = sourceObject.position;
			
			Rigidbody rootRigidBody = Utilities.GetComponentInParents<Rigidbody>(sourceObject);
			
			// The horizontal velocity is reversed so the effect faces away from the direction of
			// travel: (2, 1, -10) becomes (-2, 0, 10). A zero vector skips the rotation, since
			// LookRotation has no direction to use then.
			Vector3 relativeVelocity = rootRigidBody.velocity;
			relativeVelocity.x =-relativeVelocity.x;
			relativeVelocity.y = 0; // must flatten
			relativeVelocity.z =-relativeVelocity.z;
			if (relativeVelocity != Vector3.zero)
			{
				partSys.transform.rotation = Quaternion.LookRotation(relativeVelocity);
			}
			MatchPosition matchPosition = partSys.GetComponent<MatchPosition>();
			if (matchPosition)
			{
				matchPosition.MatchTransform(sourceObject);
			}
		}
		
	}
	
}

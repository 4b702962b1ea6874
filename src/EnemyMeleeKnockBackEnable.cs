/*
 * On enable, sets the owning enemy's melee knock-back to match enableKnockBack.
 */
using UnityEngine;

public class EnemyMeleeKnockBackEnable : MonoBehaviour {
	
	public bool enableKnockBack = false;

	void OnEnable()
	{
		Enemy enemy = Utilities.GetComponentInParents<Enemy>(transform);

		if (enemy != null)
		{
			enemy.SetMeleeKnockBackEnable(enableKnockBack);
		}
	}
}

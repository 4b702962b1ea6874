using UnityEngine;

namespace TF2Environment {
	/// <summary>
	/// One obstacle on the track. Breaking it launches its debris away from whatever broke it; a
	/// non-zero damage amount also hurts the player who runs into it.
	/// </summary>
	public class Obstacle : MonoBehaviour {
		public AttackInfo damageStruct;
		public DebrisLaunch debris;

		bool broken;

		public void Break(Transform breaker) {
			if (broken) {
				return;
			}
			broken = true;
			if (debris != null) {
				debris.Launch(breaker);
			}
		}

		/// <summary>
		/// Hit by something tumbling into it: it breaks from its own position.
		/// </summary>
		public void OnHit() {
			Break(transform);
		}

		/// <summary>
		/// Puts the debris back and shows the obstacle again (its group is being reused).
		/// </summary>
		public void Restore() {
			broken = false;
			if (debris != null) {
				debris.Reset();
				debris.gameObject.SetActive(true);
			}
		}
	}
}

using UnityEngine;

/// <summary>
/// PlayerProximityTransition
/// </summary>
namespace FSM
{
	/// <summary>
	/// Checks whether the player is inside, or outside, a box around the enemy. A zero limit
	/// disables that side.
	/// </summary>
	public class PlayerProximityTransition : Transition
	{
		private Enemy				enemy;
		private PlayerController	player;
		
		public PlayerProximity		proximitySense;
		public float				left;
		public float				right;
		public float				front;
		public float				back;

		#region MonoBehaviour Support
		public void Awake()
		{
			base.Awake();
			enemy = Utilities.GetComponentInParents<Enemy>(transform.parent);
			player = PlayerController.instance;
		}
		#endregion
		
		
		#region FSM.Transition overrides
		/// <summary>
		/// Determines whether this transition is ready to fire.
		/// </summary>
		/// <returns><c>true</c> if this instance is ready; otherwise, <c>false</c>.</returns>
		public override bool IsReady()
		{
			if (enemy == null || player == null)
			{
				return false;
			}

			Vector3 p = player.transform.position;
			Vector3 t = enemy.transform.position;
			
			bool result = false;
			
			// detect if player is inside runway defined by left, right, front, back
			// left and right are specified in columns in units of 10
			// front and back are faster to calculate in meters
			if (proximitySense == PlayerProximity.CloserThan)
			{
				result = true;
				// Left and right are in columns of 10 units. For example, left = 2 lets the player
				// be up to 20 units to the +x side.
				if (left != 0 && p.x - t.x > left * 10) result = false;
				if (right != 0 && t.x - p.x > right * 10) result = false;
				if (front != 0 && t.z - p.z > front ) result = false;
				if (back != 0 && p.z - t.z > back ) result = false;
			}
			// detect if player is outside runway defined by left, right, front, back
			// left and right are specified in columns in units of 10
			// front and back are faster to calculate in meters
			else
			{
				result = false;
				// Outside is true when any enabled limit is exceeded, so with every limit at zero
				// this never fires.
				if (left != 0 && p.x - t.x > left * 10) result = true;
				if (right != 0 && t.x - p.x > right * 10) result = true;
				if (front != 0 && t.z - p.z > front ) result = true;
				if (back != 0 && p.z - t.z > back ) result = true;
			}
			
            return result;
		}
		#endregion
	}
}

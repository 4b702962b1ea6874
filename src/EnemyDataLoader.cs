/*
 * Pushes one enemy definition to each data receiver, data transition and other data handler below
 * this object, inactive ones included.
 */
using UnityEngine;

public class EnemyDataLoader : MonoBehaviour
{
	public void LoadEnemyData(ThriftDataModel.Enemy def)
	{
		EnemyDataReceiver[] receivers = GetComponentsInChildren<EnemyDataReceiver>(true);
		foreach(EnemyDataReceiver receiver in receivers)
		{
			Debug.Log("Sending data to receiver");
			receiver.LoadEnemyData(def);
		}

		EnemyDataTransition[] transitions = GetComponentsInChildren<EnemyDataTransition>(true);
		foreach (EnemyDataTransition transition in transitions)
		{
			Debug.Log("Sending data to transition");
			transition.LoadEnemyData(def);
		}

		// The alt and Ltv timeout transitions implement the handler interface alone.
		IEnemyDataHandler[] handlers = GetComponentsInChildren<IEnemyDataHandler>(true);
		foreach (IEnemyDataHandler handler in handlers)
		{
			// Data transitions already got the definition in the loop above, so skipping them here
			// keeps each one from loading it twice.
			if (handler is EnemyDataTransition)
			{
				continue;
			}
			Debug.Log("Sending data to handler");
			handler.LoadEnemyData(def);
		}
	}
}

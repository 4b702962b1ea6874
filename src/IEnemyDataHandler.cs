using UnityEngine;

using ThriftDataModel;

/// <summary>
/// Interface that is used to transfer enemy data from the model after it is loaded from mission data and instantiated through the Factory.
/// </summary>
public interface IEnemyDataHandler
{
	// Function that transfers Data
	void LoadEnemyData(ThriftDataModel.Enemy def);
}

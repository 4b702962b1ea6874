/*
 * In Awake, stores one key/value string pair in the data state, or logs an error if that state is
 * not an FSM.IDataState.
 */
using UnityEngine;

public class LoadSingleStringData : MonoBehaviour
{
	public FSM.State dataState;
	public string key;
	public string value;
	
	void Awake()
	{
        if (dataState is FSM.IDataState)
		{
            FSM.IDataState dataStateObj = dataState as FSM.IDataState;
			dataStateObj.AddData(key, value);
		}
		else
		{
            Debug.LogError("LoadCharacterChainAttackData >> state " + dataState.name + " does not implement FSM.IDataState");
		}
	}
}

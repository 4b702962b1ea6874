/*
 * In Awake, loads this attack's settings for the current character from the data model and stores
 * them in the data state under fixed keys.
 */
using UnityEngine;

public class LoadCharacterChainAttackData : MonoBehaviour
{
	public FSM.State	dataState;
	public int			attackNumber = 1;
	
	void Awake()
	{
		// Only states that implement FSM.IDataState can hold the data; any other state gets an
		// error log and nothing stored.
		if (dataState is FSM.IDataState)
		{
			FSM.IDataState dataStateObj = dataState as FSM.IDataState;

			// All four lookups share this id and attackNumber, so the stored values come from one
			// attack of one character.
			int definitionId = Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter.DefinitionId;

			float damageMultiplier = Singleton<DataModelManager>.Instance.DataModel.DamageMultiplierForAttack(attackNumber, definitionId);
			Vector3 targetVector = Singleton<DataModelManager>.Instance.DataModel.TargetVectorForAttack(attackNumber, definitionId);
			string triggerName = Singleton<DataModelManager>.Instance.DataModel.AnimationTriggerForAttack(attackNumber, definitionId);
			bool timeScaleEnabled = Singleton<DataModelManager>.Instance.DataModel.TimeScaleEnabledForAttack(attackNumber, definitionId);

			dataStateObj.AddData("damageMultiplier", damageMultiplier);
			dataStateObj.AddData("targetVector", targetVector);
			dataStateObj.AddData("trigger", triggerName);
			dataStateObj.AddData("timeScaleEnabled", timeScaleEnabled);
			dataStateObj.AddData("attackNumber", attackNumber);
		}
		else
		{
			Debug.LogError("LoadCharacterChainAttackData >> state "  + dataState.name + " does not implement FSM.IDataState");
		}
	}
}

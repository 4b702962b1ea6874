/*
 * In Awake, sets the target transition's wait time to the data model's time limit for this attack
 * number and the current character.
 */
using UnityEngine;

public class LoadChainAttackTiming : MonoBehaviour
{
    public FSM.TimedTransition target = null;
	public int					attackNumber = 1;
	
    void Awake()
    {
		if (target != null)
        {
			int definitionId = Singleton<UserProfileManager>.Instance.UserProfile.CurrentCharacter.DefinitionId;

            float waitTime = Singleton<DataModelManager>.Instance.DataModel.TimeLimitForAttack(attackNumber, definitionId);
            target.waitTime = waitTime;
        }
    }
}

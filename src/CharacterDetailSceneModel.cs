/*
 * Scene model holding the character stats shown on the detail screen, each with a matching
 * increment field, plus a helper that prices the next level-up.
 */
using ThriftProtocol;


public class CharacterDetailSceneModel : SceneModel
{
    public int hp;
    public int hpInc;
    public int rangedDmg;
    public int rangedDmgInc;
    public int meleeDmg;
    public int meleeDmgInc;
    public string characterName = "-";
    public int maxLevel = 0;
    public int maxLevelInc = 0;
    public int waitingForServerChangeStatus = 0;

    public int LevelUpCost(Character currCharacter)
    {
        // Only the ids of the passed character are used. The cost comes from the inventory's copy
        // of the character, found by instance id, and its definition, found by definition id.
        Character charBeforeLevelup = Singleton<UserProfileManager>.Instance.UserProfile.Inventory.CharacterMap[currCharacter.InstanceId];

        ThriftDataModel.Character definition = Singleton<DataModelManager>.Instance.DataModel.Characters[currCharacter.DefinitionId];

        return PlayerInventory.GetCostForCharacterLevelUp(charBeforeLevelup, definition, Singleton<DataModelManager>.Instance.DataModel);
    }
}

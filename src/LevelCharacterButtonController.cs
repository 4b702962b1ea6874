/*
 * Fills a popup with the names of the characters in the player's inventory, once StartupManager
 * runs ProcessCharacters, and maps the chosen name to that character's InstanceId; getLevel reads
 * the typed level.
 */
using System.Collections.Generic;
using System.Linq;
using ThriftDataModel;
using ThriftProtocol;

public class LevelCharacterButtonController : UnityEngine.MonoBehaviour
{
    public UIPopupList characterSelector;
    public UIInput levelInput;

    private Dictionary<string, string> displayNameToId;

    void Start()
    {
        Singleton<StartupManager>.Instance.Callback(ProcessCharacters);
    }

    public string getCharacterId()
    {
        return displayNameToId[characterSelector.value];
    }

    public int getLevel()
    {
        return System.Convert.ToInt32(levelInput.value);
    }

    private void ProcessCharacters()
    {
        displayNameToId = new Dictionary<string, string>();

        UserProfile userProfile = Singleton<UserProfileManager>.Instance.UserProfile;
        DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;

        foreach (ThriftProtocol.Character character in userProfile.Inventory.CharacterMap.Values)
        {
            ThriftDataModel.Character c = dataModel.Characters[character.DefinitionId];
            // Copies of one character definition share a name, so only the last InstanceId seen
            // for that name stays selectable.
            displayNameToId[c.CharacterName] = character.InstanceId;
        }

        characterSelector.items = displayNameToId.Keys.ToList();

        // The player's current character starts selected.
        characterSelector.value = dataModel.Characters[userProfile.CurrentCharacter.DefinitionId].CharacterName;
    }
}

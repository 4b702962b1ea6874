/*
 * Remembers which items the player has opened by keeping their names in one PlayerPrefs string
 * joined with ':'. IsVisited splits that string and looks for an exact name match. VisitItem
 * appends a name that is not already present. ResetTutorial deletes the key, so every item counts
 * as unvisited again.
 */
using UnityEngine;

public class ItemVisitedTracker : Singleton<ItemVisitedTracker>
{
    private const char splitKey = ':';

    public void VisitItem(ThriftDataModel.Item item)
    {
        CreateBaseEntryIfNonExistant();

        if(!IsVisited(item))
        {
            // The stored value starts empty, so visiting A and then B leaves ":A:B".
            PlayerPrefs.SetString(Constants.PlayerPrefKeys.ItemHelpCallout, PlayerPrefs.GetString(Constants.PlayerPrefKeys.ItemHelpCallout) + splitKey + item.Name);
        }
    }

    public bool IsVisited(ThriftDataModel.Item item)
    {
        CreateBaseEntryIfNonExistant();
        var itemNames = PlayerPrefs.GetString(Constants.PlayerPrefKeys.ItemHelpCallout).Split(splitKey);

        // Array.Find returns null when no entry matches, which is how a missing name becomes
        // false.
        var returnValue = System.Array.Find(itemNames, (x) => { return x == item.Name; }) != null;

        return returnValue;
    }

    public void ResetTutorial()
    {
        if(PlayerPrefs.HasKey(Constants.PlayerPrefKeys.ItemHelpCallout))
        {
            PlayerPrefs.DeleteKey(Constants.PlayerPrefKeys.ItemHelpCallout);
        }
    }

    private void CreateBaseEntryIfNonExistant()
    {
        if(!PlayerPrefs.HasKey(Constants.PlayerPrefKeys.ItemHelpCallout))
        {
            PlayerPrefs.SetString(Constants.PlayerPrefKeys.ItemHelpCallout, string.Empty);
        }
    }
}

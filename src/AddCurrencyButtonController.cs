/*
 * Fills a popup list with the display names of every currency item whose Id is nonzero, once
 * StartupManager runs ProcessItems, and maps each chosen display name back to the item's Name.
 * getTypeName and getQuantity read the selection and typed amount, so they work only after that
 * callback has run.
 */
using System.Collections.Generic;
using System.Linq;
using ThriftDataModel;

public class AddCurrencyButtonController : UnityEngine.MonoBehaviour
{
    public UIPopupList typeSelector;
    public UIInput quantityInput;

    private Dictionary<string, string> displayNameToRealName;

    void Start()
    {
        Singleton<StartupManager>.Instance.Callback(ProcessItems);
    }

    public string getTypeName()
    {
        return displayNameToRealName[typeSelector.value];
    }

    public int getQuantity()
    {
        return System.Convert.ToInt32(quantityInput.value);
    }

    private void ProcessItems()
    {
        displayNameToRealName = new Dictionary<string, string>();

        DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;

        foreach (Item item in dataModel.Items.Values)
        {
            if (item.ProductType == ThriftProtocol.ItemType.Currency && item.Id != 0)
            {
                // Items that share a display name collapse to one entry holding the last Name
                // seen.
                displayNameToRealName[item.DisplayName] = item.Name;
            }
        }

        typeSelector.items = displayNameToRealName.Keys.ToList();

        // Selecting items[0] needs at least one matching currency item.
        typeSelector.value = typeSelector.items[0];
    }

}

/*
 * Shows the player's currency balances in the bottom HUD. SetCurrencyBalance walks a fixed id list
 * and fills the CurrencyList entry at the same index with a count and an icon. The count for id 0
 * comes from the Mobage bank balance, and the others come from the user profile by item name.
 * Every user profile update reruns it, while Mobage balance events and a successful bank purchase
 * only rewrite the hard-currency label. OnDestroy drops both subscriptions.
 */
using ThriftDataModel;
using ThriftProtocol;
using UnityEngine;

public class BottomHUDController : MonoBehaviour
{
    public GameObject[] CurrencyList;

    public UILabel hardCurrencyLabel;

    public UILabel softCurrencyLabel;

    /// <summary>
    /// Each id indexes DataModel.Items, and its position selects the CurrencyList slot, so
    /// CurrencyList needs at least five entries.
    /// </summary>
    private int[] currencyIds =  new int[]
	{
		0, 
		103, 
		217, 
		218, 
		219
	};

    private void Start()
    {
        SetCurrencyBalance();
        Singleton<UserProfileManager>.Instance.Updated += new UserProfileManager.UpdatedCallback(OnUserProfileUpdated);
        Singleton<MobagePurchaseManager>.Instance.MobageBalanceUpdated += new MobagePurchaseManager.MobageBalanceUpdatedCallback(OnMobageBalanceUpdated);
    }

    private void OnUserProfileUpdated(UserProfile newUserProfile)
    {
        SetCurrencyBalance();
    }

    private void OnMobageBalanceUpdated(int newBalance)
    {
        // "N0" adds group separators and no decimals; for example, 12345 shows as 12,345 under an
        // English culture.
        hardCurrencyLabel.text = newBalance.ToString("N0");
    }

    private void OnDestroy()
    {
        Singleton<UserProfileManager>.Instance.Updated -= new UserProfileManager.UpdatedCallback(OnUserProfileUpdated);
        Singleton<MobagePurchaseManager>.Instance.MobageBalanceUpdated -= new MobagePurchaseManager.MobageBalanceUpdatedCallback(OnMobageBalanceUpdated);
    }

    public void SetCurrencyBalance()
    {
        for (int i = 0; i < currencyIds.Length; i++)
        {
            int count = 0;
            Item item = Singleton<DataModelManager>.Instance.DataModel.Items[currencyIds[i]];
            if (currencyIds[i] == 0)
            {
                count = MobagePurchaseManager.Balance;
            }
            else
            {
                count = Singleton<UserProfileManager>.Instance.UserProfile.GetCurrencyCount(item.Name);
                // Profile currencies are also sent to OtherLevelsSDK as numeric tags named after
                // the item; the bank balance is not.
                OtherLevelsSDK.SetTagValue(string.Empty, item.Name, count.ToString(), "numeric");
            }
            CurrencyList[i].GetComponentInChildren<UILabel>().text = string.Format("{0:n0}", count);
            CurrencyList[i].GetComponentInChildren<ItemIcon>().setIcon(item.AssetName, Singleton<DataModelManager>.Instance.DataModel.GetItemBundleId(item));
        }
    }

    public void OnAddSoftCurrencyButton()
    {
        PopupManager.Show(new StoreCurrencySceneModel
		{
			scene = SceneRegistry.Scene.StoreCurrency
		});
    }

    public void OnAddCurrencyButton()
    {
        // Only a Success result rewrites the label from the static Balance; other results leave it
        // as it was.
        MobagePurchaseManager.ShowMobageBankPage(new MobagePurchaseManager.ASCPurchaseCallback(delegate (MobagePurchaseManager.Result result)
        {
            if (result == MobagePurchaseManager.Result.Success)
            {
                hardCurrencyLabel.text = MobagePurchaseManager.Balance.ToString("N0");
            }
        }), null, null);
    }
}

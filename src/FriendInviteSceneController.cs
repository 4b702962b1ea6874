/*
 * Lists the rewards of the gifting campaign whose type is "fbInvite". After startup, a
 * load-timeout popup is shown if gacha offers are missing. Otherwise SyncData picks the campaign
 * and its gift list, and PopulateButtonList sorts the gifts by InviteNum. It adds one row per gift
 * with a nonzero InviteNum, stacked downward by the prefab height, and SetItemIcon chooses each
 * icon from the data table that matches the product type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;
using ThriftDataModel;
using ThriftProtocol;
using Armor = ThriftDataModel.Armor;

public class FriendInviteSceneController : SceneController<FriendInviteSceneModel>
{
	public UIPanel RootPanel;
    public GameObject ScrollView;
	public GameObject ItemPrefab;

	private int itemCount = 0;
	private List<CampaignGift> campaignGifts;
    private Dictionary<int, Item> items;
	
	public override void Awake()
	{
		base.Awake();
        Singleton<StartupManager>.Instance.Callback(() => SessionReadyCallback());
	}
	
	protected void SessionReadyCallback()
	{	
		// Only GachaOffers is checked before continuing; on failure the popup is shown and no rows
		// are built.
		if (Singleton<DataModelManager>.Instance.DataModel.GachaOffers == null)
		{
			StandardPopupDataModel standardDM = StandardPopupDataModel.Ok("Load timeout", "Please retry", StandardPopupDataModel.StandarPopupType.Normal);
			PopupManager.Show(standardDM);
		}
		else
		{
			UpdateUI();
		}
	}
	
	private void UpdateUI()
	{		
        SyncData();
        PopulateButtonList();
	}

    private void SyncData()
    {
        string campaignID = string.Empty;
        Dictionary<string, GiftingCampaign> giftingCampaigns = Singleton<DataModelManager>.Instance.DataModel.GiftingCampaigns;
        // If several campaigns have the "fbInvite" type, the last one visited wins.
        foreach(GiftingCampaign campaign in giftingCampaigns.Values)
        {
            if(campaign.CampaignType == "fbInvite")
            {
                campaignID = campaign.CampaignId;
            }
        }
        campaignGifts = Singleton<DataModelManager>.Instance.DataModel.CampaignGifts[campaignID];
        items = Singleton<DataModelManager>.Instance.DataModel.Items;
        itemCount = campaignGifts.Count;
    }

    private void PopulateButtonList()
    {
        Vector3 posOffset = new Vector3(0,0,0);
        float itemHeight = 0f;
        List<CampaignGift> campaignGiftsSorted = SortItemById();
        
        // Anchor the width
        ListUtil.AnchorWidth(RootPanel.transform, ItemPrefab.GetComponent<UIWidget>());
        // Find the height from the prefab
        itemHeight = ItemPrefab.GetComponent<UIWidget>().height;

        foreach(CampaignGift campaignGift in campaignGiftsSorted)
        {
            // Gifts needing zero invites get no row.
            if(campaignGift.InviteNum == 0) continue;
            
		    int itemId = campaignGift.ProductId;
            GameObject listItem = NGUITools.AddChild(ScrollView, ItemPrefab);
            // The display name always comes from Items by ProductId, whatever the product type, so
            // the id must exist there too.
            listItem.GetComponent<RewardItemController>().Initialize(items[itemId].DisplayName, campaignGift);
            listItem.transform.localPosition = posOffset;

            // Each row moves down one prefab height, so with height 100 rows sit at y 0, -100,
            // -200.
            posOffset.y -= itemHeight;

            SetItemIcon(itemId, campaignGift.ProductType, listItem);
        }
    }

    private List<CampaignGift> SortItemById()
    {
#pragma warning disable 0168
        // The list is the data model's own list, so sorting by ascending InviteNum reorders it in
        // place there as well.
        List<CampaignGift> gifts = campaignGifts;
        gifts.Sort(delegate(CampaignGift currentValue, CampaignGift nextValue) {
            return currentValue.InviteNum.CompareTo(nextValue.InviteNum);
        });
        return gifts;
#pragma warning restore 0168
    }

    private void SetItemIcon(int itemId, ItemType itemType, GameObject obj)
    {
        UITexture iconTexture = obj.GetComponentInChildren<UITexture>();
        // Rows without a UITexture child get a warning and keep their prefab icon.
        if(iconTexture == null)
        {
            Debug.LogWarning("Can not find item icon texture");
            return;
        }

        ItemIcon iconScript = iconTexture.GetComponent<ItemIcon>();

        ThriftDataModel.DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
        // Armor, weapons and characters use their own tables and thumbnail assets; boosts and
        // currencies share Items. Other types leave the icon untouched.
        switch(itemType)
        {
            case ItemType.Armor:
                Armor armor = dataModel.Armor[itemId];
                iconScript.setIcon(armor.ThumbnailAsset, dataModel.GetArmorBundleId(armor));
                break;
            case ItemType.MeleeWeapon:
                WeaponMelee weapon = dataModel.WeaponsMelee[itemId];
                iconScript.setIcon(weapon.ThumbnailAsset, dataModel.GetMeleeWeaponBundleId(weapon));
                break;
            case ItemType.RangedWeapon:
                WeaponRanged weaponR = dataModel.WeaponsRanged[itemId];
                iconScript.setIcon(weaponR.ThumbnailAsset, dataModel.GetRangedWeaponBundleId(weaponR));
                break;
            case ItemType.Boost:
            case ItemType.Currency:
                Item item = dataModel.Items[itemId];
                iconScript.setIcon(item.AssetName, dataModel.GetItemBundleId(item));
                break;
            case ItemType.Character:
                ThriftDataModel.Character character = dataModel.Characters[itemId];
                iconScript.setIcon(character.Portrait, dataModel.GetPortraitBundleId(character));
                break;
        }
    }
}

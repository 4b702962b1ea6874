/*
 * Extends the standard popup with a row of gacha bonus items. After the base Start, the bonus list
 * is read from the current popup model. One icon is instantiated per item, sized to 30% of the
 * background width and labelled with its amount. The icons are then spaced evenly around the row's
 * centre.
 */
using UnityEngine;
using ThriftDataModel;
using System.Collections.Generic;

public class GachaBonusPopupController : StandardPopupController
{
    public GameObject imagesParent;
    public GameObject itemPrefab;

    public UISprite bgSprite;

    public float offsetScale;

    public override void Start()
    {
        base.Start();
        ShowItems();
    }

    public override void Awake()
    {
        base.Awake();
    }

    private void ShowItems()
    {
        List<GameObject> objs = new List<GameObject>();
        Vector3 localPos = new Vector3(0,0,0);
        // For example a 400-wide background gives icons 120 high.
        int itemIconSize = (int)(bgSprite.width * 0.30f);
        GachaBonusPopupModel gbpModel = PopupManager.CurrentPopupDM as GachaBonusPopupModel;
    
        foreach (ThriftProtocol.GachaExtraItem gei in gbpModel.bonusItems)
        {
            int itemId = gei.ItemId;
            int amt = gei.Amount;

            GameObject obj = (GameObject)Instantiate(itemPrefab);
            obj.transform.parent = imagesParent.transform;
            obj.transform.localScale = new Vector3(1,1,1);
            obj.transform.localPosition = localPos;
            obj.GetComponent<UITexture>().height = itemIconSize;

            UILabel label = obj.GetComponentInChildren<UILabel>();
            label.text = amt.ToString();

            ItemIcon iconScript = obj.GetComponent<ItemIcon>();
            ThriftDataModel.DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
            ThriftDataModel.Item item = dataModel.Items[itemId];
            iconScript.setIcon(item.AssetName, dataModel.GetItemBundleId(item));

            objs.Add(obj);           
        }
        PositionItems(objs,localPos);
    }

    void PositionItems(List<GameObject> items, Vector3 localPos)
    {
        int count = items.Count;
        // With no bonus items, nothing is positioned.
        if (count < 1)
        {
            return;
        }

        float size = items[0].GetComponent<UITexture>().width;
        float offset = size * offsetScale;

        // Half the span from the first icon's centre to the last. With size 120, offsetScale 1.5
        // and 3 items, offset is 180 and bulk is (360 + 60*2)/2 - 60 = 180.
        float bulk = (size * count + (offset - size) * (count - 1)) / 2f - size / 2f;
        localPos.x = - bulk;

        for (int i = 0; i < count; i++)
        {
            items[i].transform.localPosition = localPos;
            // Icons then sit at x -180, 0 and 180, symmetric about the parent's origin.
            localPos.x = localPos.x + offset;
        }
    }
}

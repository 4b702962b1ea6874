/*
 * Fills a bundle offer's contents label and removes the row once the offer can no longer be
 * bought. StoreBundleItems splits a bundle's entries into one entry with ProductType 6 and a list
 * of the rest, then builds a bulleted contents text from them.
 */
using UnityEngine;
using System;
using ThriftProtocol;
using ThriftDataModel;
using System.Text;
using System.Collections.Generic;

public class StoreBundleItemController : StoreItemController {
    public UILabel contentsLabel;

    public override void Initialize(StoreItem item, StoreItemTagText tagText = null) {
        base.Initialize(item, tagText);

        if (!item.IsStoreBundleItem) {
            Debug.LogError("trying to use a non-character-bundle StoreItem as a StoreBundleItem. bailing.");
            return;
        }

        StoreBundleItems items = item.GetStoreBundleItems();

        // For a bundle with a character named Ace plus 3 of an item named Gem, the label reads
        // "CONTAINS:\n• ACE\n• 3 GEM\n" after ToUpper.
        string contents = "Contains:\n"+items.GetContentsText();

        contentsLabel.text = contents.ToUpper();
    }

    protected override void SetUnpurchasable() {
        Destroy(gameObject); 
    }
    /// <summary>
    /// Expiry of the countdown takes the same path and destroys the row.
    /// </summary>
    protected override void OnCountdownComplete() {
        SetUnpurchasable();
    }

}
public class StoreBundleItems {
    public StoreBundleItem characterStoreBundleItem;
    public List<StoreBundleItem> extraStoreBundleItems = new List<StoreBundleItem>();

    public StoreBundleItems(List<StoreBundleItem> storeBundleItems) {
        foreach (var storeBundleItem in storeBundleItems) {
            // Only the first ProductType 6 entry is kept; later ones are logged and skipped, and
            // they do not join the extras list.
            if (storeBundleItem.ProductType == 6) {
                if (characterStoreBundleItem != null) {
                    Debug.LogError("this bundle (id "+storeBundleItem.Id+") has more than one character. we'll only use the first.");
                    continue;
                }
                characterStoreBundleItem = storeBundleItem;
            } else {
                extraStoreBundleItems.Add(storeBundleItem);
            }
        }
    }

    public string GetContentsText() {
        StringBuilder s = new StringBuilder();

        s.AppendFormat("• {0}\n", characterStoreBundleItem.GetCharacter().CharacterName);

        foreach (var extraSBItem in extraStoreBundleItems) {
            s.AppendFormat("• {0} {1}\n", extraSBItem.Quantity, extraSBItem.GetItem().DisplayName);
        }

        return s.ToString();
    }

}

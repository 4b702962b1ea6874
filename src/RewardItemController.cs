/*
 * Shows one referral reward row: the invites it needs, the item name and quantity, and a Claimed
 * marker that OnClaim turns on with no other change.
 */
using ThriftDataModel;

using UnityEngine;

public class RewardItemController : MonoBehaviour
{
    public UILabel TitleLabel;
    public UILabel NameLabel;
    public UILabel AmountLabel;

    public GameObject Claimed;

    private string displayName;
    private CampaignGift reward;


    public void Initialize(string displayName, CampaignGift reward)
    {
        this.displayName = displayName;
        this.reward = reward;

        // InviteNum 1 reads "Refer 1 friend"; 3 reads "Refer 3 friends".
        TitleLabel.text = "Refer " + reward.InviteNum + (reward.InviteNum == 1 ? " friend" : " friends");
        NameLabel.text = displayName;
        AmountLabel.text = "x" + reward.Quantity;
    }

    public void OnClaim()
    {
        Claimed.SetActive(true);
    }
}

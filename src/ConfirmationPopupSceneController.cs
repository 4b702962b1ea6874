/*
 * Confirms spending a currency: it shows the cost against the player's balance and routes the
 * right-hand button to either the confirm action or, when funds are short, an optional top-up
 * action. Start reads the ConfirmationPopupDataModel and fills labels and currency icons, then
 * UpdateUI chooses the branch and stores the actions that the close and purchase handlers invoke.
 */
using System;
using ThriftProtocol;
using UnityEngine;
using ThriftDataModel;


public class ConfirmationPopupSceneController : PopupController
{
    public UILabel TitleLabel;
    public UILabel NameLabel;
    public UILabel BalanceLabel;
    public UILabel CostLabel;
	public UILabel RightButtonLabel;

    public Color EnoughTextColor = new Color(0, 0.72444445f, 0.6755555f);
    public Color NotEnoughTextColor = new Color(189f/255, 75f/255, 75f/255);
	
    public GameObject[] Icons;
   
    protected ConfirmationPopupDataModel model;
	private System.Action purchaseAction;
	private System.Action cancelAction;
	
	protected bool closeAfterPurchase = true;
    
    // Use this for initialization
    public void Start ()
    {
        model = sceneModel as ConfirmationPopupDataModel;

        TitleLabel.text = model.Title;
        NameLabel.text = model.CurrencyName;
        // "{0:n0}" groups thousands with no decimals, so 12345 shows as "12,345" under an English
        // culture.
        BalanceLabel.text = String.Format("{0:n0}", model.Balance);
        CostLabel.text = String.Format("{0:n0}", model.Cost);
        
        //Update the currency Icon
        foreach(GameObject icon in Icons)
        {
          SetItemIcon(model.CurrencyId, icon);
        }
        UpdateUI();
    }

	public void OnCloseButton()
	{
		if (cancelAction != null) {
			cancelAction();
		}
		Close();
	}

	public void OnPurchaseButton()
	{
		// With closeAfterPurchase true the popup is closed first, and the stored action still runs
		// afterwards.
		if(closeAfterPurchase)
		{
			Close();
		}
		//There is an action to be triggered
		if (purchaseAction != null) {
			purchaseAction();
		}
	}
    
    public void UpdateUI()
    {
        // Cost equal to balance counts as enough, while cost 500 against balance 300 takes the
        // short branch. That branch never sets cancelAction, so closing then runs no cancel
        // action.
        if(model.Cost > model.Balance){
          
          TitleLabel.text = "Not Enough " + model.CurrencyName;
          BalanceLabel.color = NotEnoughTextColor;
          // Hide add more button and show correct message 
          if(model.SecondAction == null)
          {
            //There is no second action, so the user is force to confim, hide button
            RightButtonLabel.transform.parent.gameObject.SetActive(false);
          }else{
            
            RightButtonLabel.text = "ADD MORE";
            purchaseAction = model.SecondAction;

          }
        }else{
          
          RightButtonLabel.text = "CONFIRM";
          purchaseAction = model.ConfirmAction;
		  cancelAction = model.CancelAction;
          BalanceLabel.color = EnoughTextColor;
        }
    }


    public void SetItemIcon(int itemId, GameObject obj)
    {
      ItemIcon icon = obj.GetComponent<ItemIcon>();
      
      // Just in case the component is placed on a child object
      if (icon == null) {
        icon = obj.GetComponentInChildren<ItemIcon>();
      }
      
      DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
      Item item = dataModel.Items[itemId];
      
      icon.setIcon(item.AssetName, dataModel.GetItemBundleId(item));

    }
 
}

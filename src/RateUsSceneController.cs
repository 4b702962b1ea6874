/*
 * A popup whose rate button opens the app-store customer-relation page and closes; the close
 * button only closes.
 */
using ThriftDataModel;
using UnityEngine;

using ThriftProtocol;

public class RateUsSceneController : PopupController
{   
    public void OnCloseButton()
    {
        Close();
    }

    public void OnRateButton()
    {
        Mobage.SocialService.openCustomerRelationPage("APP_STORE");
        
        Close();
    }
}

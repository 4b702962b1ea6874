/*
 * Backs a debug panel whose buttons each send one debug request through SessionManager and log the
 * returned error, plus local actions for logging out, forcing a quality level and raising an
 * exception. Inputs for currency and character level come from the attached button controllers.
 * The handlers are independent and need no call order.
 */
using System;
using ThriftProtocol;
using ThriftProtocol.Debug;
using UnityEngine;

public class DebugPanelSceneController : SceneControllerBase
{
  public UILabel hashLabel;

  public AddCurrencyButtonController addCurrencyButton;

  public LevelCharacterButtonController levelCharacerButton;

  public ForceQualitySettingButtonController qualitySettingButton;

  // Initialize labels, etc.
  void Start()
  {
    // Displays the build hash from AppConfig so the running build can be identified.
    hashLabel.text = AppConfig.buildHash;
  }
  
  public void OnUnlockAllCharacters()
  {
    // Prepare the request
    UnlockAllCharactersRequest request = new UnlockAllCharactersRequest();
    
    Singleton<SessionManager>.Instance.DebugUnlockCharacters(request, (error, player) => {
      Debug.Log("Unlock All Characters: " + error);
    });
  }

  public void OnGiveAllGear()
  {
    // Prepare the request
    AddAllEquipmentRequest request = new AddAllEquipmentRequest();

    Singleton<SessionManager>.Instance.DebugGiveEquipment(request, (error, player) => {
      Debug.Log("Add All Gear: " + error);
    });

  }

  public void OnGiveCurrency()
  {
    // Prepare the request
    ChangeCurrencyRequest request = new ChangeCurrencyRequest();
    // Amount and currency name are read from the add-currency button controller at the moment of
    // the tap.
    request.Amount = addCurrencyButton.getQuantity();
    request.CurrencyName = addCurrencyButton.getTypeName();

    Singleton<SessionManager>.Instance.DebugGiveCurrency(request, (error, player) => {
      Debug.Log("Add Currency: " + error);
    });
  }

  public void OnLevelCharacter()
  {
    // Prepare the request
    SetCharacterLevelRequest request = new SetCharacterLevelRequest();

    request.CharacterId = levelCharacerButton.getCharacterId();
    request.TargetLevel = levelCharacerButton.getLevel();

    Singleton<SessionManager>.Instance.DebugLevelCharacter(request, (error, player) =>
    {
      Debug.Log("Change Character Level: " + error);
    });
  }
  
  public void OnAddGift()
  {
    // Builds a fixed currency gift of quantity 5 with set description and message text, and sends
    // it as is.
    Gift gift = new Gift();
    gift.DescriptionText = "Debug Gift!";
    gift.MessageText = "Gifts are awesome!  Here's a complimentary sample.";
    gift.ItemType = ItemType.Currency;
    gift.ItemId = 213;
    gift.Quantity = 5;
    
    Singleton<SessionManager>.Instance.DebugAddGift(gift, (error, player) => {
      Debug.Log("Add Gift: " + error);
    });
    
  }

  public void OnDataModelOutdated()
  {
    Error error = new Error();
    error.ErrorCode = ErrorCode.UpdateDataModel;
    error.ErrorString = "Simulating DataModel Out-Of-Date scenario";
    
    // Passes a prebuilt Error with the UpdateDataModel code to DebugSimulateError; the callback
    // only logs the error it receives.
    Singleton<SessionManager>.Instance.DebugSimulateError(error, (Error err, DebugResponse response) => {
      Debug.LogError("Data Model Outdated: " + err);
    });
  }

  public void OnBinaryOutdated()
  {
    Error error = new Error();
    // Works like OnDataModelOutdated but with the BinaryUpdate code.
    error.ErrorCode = ErrorCode.BinaryUpdate;
    error.ErrorString = "Simulating Binary Out-Of-Date scenario";
    
    Singleton<SessionManager>.Instance.DebugSimulateError(error, (Error err, DebugResponse response) => {
      Debug.LogError("Binary Outdated: " + err);
    });
  }

  public void OnLogout()
  {
    Mobage.SocialService.executeLogout((status, error) => {
      // Only an OK status with no error continues. The FB session is logged out too, the scene
      // stack pops back to the opening splash and startup restarts; any other outcome is only
      // logged.
      if (status == Mobage.SimpleAPIStatus.OK && error == null) {
        FB.Logout();
        
        SceneTransitionManager.PopToScene(SceneRegistry.Scene.OpeningSplash);
        Singleton<StartupManager>.Instance.Restart();
      } else {
        Debug.LogError("Logout failed: " + error);
      }
    });
  }
  
  public void OnUnlockAllLevels()
  {
    Debug.Log("Unlocking all levels in the game");
    
    // Prepare the request
    GetRequest request = new GetRequest();
    
    Singleton<SessionManager>.Instance.DebugUnlockAllLevels(request, (error, player) => {
      if( error != null )
        Debug.LogError("[Error] Unlock All Levels: " + error);
      else
        Debug.Log("Unlock All Levels successfull"); 
    });
  }
  
  public void OnThrowException()
  {
    int x = 1;
    int y = 0;
    
    // Integer division by zero throws DivideByZeroException while the message is being built, so
    // Log.Warning is never reached.
    Log.Warning("Uh oh: " + (x/y));
  }

  public void OnForceQualitySetting()
  {
    Debug.Log("Forcing Quality Setting:"+ qualitySettingButton.getQualityLevel());
    // Sets QualitySettingsManager's forceSetting to the level chosen on the quality button.
    Singleton<QualitySettingsManager>.Instance.forceSetting = qualitySettingButton.getQualityLevel();
  }
  
  public void OnResetAccount()
  {
    Debug.Log("Resetting Game Server Account");
    // Prepare the request
    GetRequest request = new GetRequest();
    
    Singleton<SessionManager>.Instance.DebugResetAccount(request, (error, player) =>
    {
      if (error != null)
      {
        Debug.LogError("[Error] Reset Account: " + error);
      }
      else
      {
        Debug.Log("Reset Account successfull");
        // The restart runs only when the player taps OK: scene history is cleared, startup
        // restarts, then the splash scene is shown.
        System.Action action = () => {
          SceneTransitionManager.ClearHistory();
          Singleton<StartupManager>.Instance.Restart();
          SceneTransitionManager.PopToScene(SceneRegistry.Scene.OpeningSplash);
        };
        
        StandardPopupDataModel popupDM = StandardPopupDataModel
            .One("Logout Successfull", "Please log in.", 
            "OK", action, StandardPopupDataModel.StandarPopupType.Normal);
						
		PopupManager.Show(popupDM);
      }
    });
  }

}

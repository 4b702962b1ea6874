/*
 * Popup model for the energon recharge scene. The parameterless constructor hides the recharge
 * timer, while passing a mission energon amount stores that amount and shows the timer.
 */
using UnityEngine;
using ThriftProtocol;
using ThriftDataModel;

public class EnergonRechargePopupModel : StandardPopupDataModel
{
    public float MissionEnergon;
	public bool hideRechargeTimer;
	
    public EnergonRechargePopupModel() : base()
    {
		hideRechargeTimer = true;
        Init();
    }

    public EnergonRechargePopupModel(float missionEnergon) : base() 
	{
        MissionEnergon = missionEnergon;
		hideRechargeTimer = false;
        Init();
    }

    private void Init()
    {
        scene = SceneRegistry.Scene.EnergonRechargePopup;
    }
}

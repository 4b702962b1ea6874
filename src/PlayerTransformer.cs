using UnityEngine;


public class PlayerTransformer : MonoBehaviour
{
    #region Outside Links
    public GameObject CarNode;
    public GameObject RobotNode;

    public CapsuleCollider carCollectorCollider;
    public CapsuleCollider robotCollectorCollider;

    public Transform ForwardProbe; // where we shoot
    public Transform RamProbe; // the effective ram
    public GameObject CameraOverrides;
    public string AnimOverridesLayerName;
    public Transform RangedWeaponHandTarget; // for IK setup, the gun hand-target
    public Transform RangedWeaponAimTarget; // for IK setup, the IK 'look' target
    public PlayerAudioOverrides audioOverrides;

    #endregion

    [HideInInspector]
    private GunController _gunController;

    /// <summary>
    /// Resolved lazily from the robot's weapon placement manager and cached; stays null and is
    /// retried on each access until a ranged weapon exists.
    /// </summary>
    public GunController gunController {
        get
        {
            if(_gunController == null)
            {
                CharacterWeaponPlacementManager wpm = RobotNode.GetComponent<CharacterWeaponPlacementManager>();
                if (wpm != null && wpm.rangedWeapon != null)
                {
                    _gunController = wpm.rangedWeapon.GetComponent<GunController>();
                }
            }
            return _gunController;
        }
    }

    #region Private Refs
    [HideInInspector]
    public Transform robotDamageVfxOrigin;
    [HideInInspector]
    public Transform carDamageVfxOrigin;

    #endregion
	
	private bool showAttackVolumes = false;
	
	// Utility 'team' Garbage Bin
	private const string AltRangedProbeName = "AltRangedProbe";
	public Transform AltRangedProbe {get; private set;}

	void Awake()
	{
	    PlayerAnimEvents anims = RobotNode.GetComponent<PlayerAnimEvents>();
	    robotDamageVfxOrigin = anims.damageTransform;

	    //put car model back at origin after it was hidden elsewhere
	    CarNode.transform.localPosition = Vector3.zero;

	    anims = CarNode.GetComponent<PlayerAnimEvents>();
	    carDamageVfxOrigin = anims.damageTransform;
		
		// Breadth-first search by name for the probe among the children; AltRangedProbe is null if
		// no child has that name.
		AltRangedProbe = base.transform.FindBFS(AltRangedProbeName);
	}
        
    public bool ShowAttackVolumes
    {
        get{ return showAttackVolumes;} 
        set{ showAttackVolumes = value; SetAttackVolumeColor();} 
    }
	
	private void SetAttackVolumeColor()
	{
		// Alpha 0 hides the probe volumes; alpha 0.5 shows them as a debug overlay.
		ForwardProbe.renderer.material.color = new Color(1,1,1,0); // white
		if (showAttackVolumes)
		{
			ForwardProbe.renderer.material.color = new Color(1,1,1,0.5f); // white				
		}
		
		RamProbe.renderer.material.color = new Color(1,1,1,0); // white
		if (showAttackVolumes)
		{
			RamProbe.renderer.material.color = new Color(1,1,1,0.5f); // white				
		}		
	}
    
	// reset needs to set forward and ram capsules to 'invisible' to avoid undesired injury
	void Reset()
	{
		ForwardProbe.gameObject.SetActive(false);
		RamProbe.gameObject.SetActive(false);
		SetAttackVolumeColor();
	}
}

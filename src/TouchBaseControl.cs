using UnityEngine;

public class TouchBaseControl : MonoBehaviour {

	//register my touches
	//determine which function to run based on
	//register release

	public DpadManager dpad;

	/// <summary>
	/// Hold times grow while a direction is held and are reset on release, so a later hold in the
	/// same direction ramps up again.
	/// </summary>
	private float leftHoldTime = 0;
	private float rightHoldTime = 0;
	private bool isLeftButtonHold = false;
	private bool isRightButtonHold = false;
	private bool buttonHold = false;
	private int buttonTouchId = -1;
	private int previousTouchId = -1;
	private TouchPhase currentTouchPhase;
	private Vector2 touchStartPosition;
	/// <summary>
	/// Screen pixels the finger must travel from where it began before steering left or right.
	/// </summary>
	private float touchDeadSpace = 30f;
	PlayerController playerController;
	public Camera uiCamera;

	[HideInInspector]
	public int ButtonTouchId{
		get {return buttonTouchId;}
	}

	public int PreviousTouchId{
		get {return previousTouchId;}
	}

	// Use this for initialization
	void Start () {
		playerController = PlayerController.instance;
	}

	// Update is called once per frame
	void Update () {
		// Reads the tracked touch only when its index lies within the current touches.
		if(buttonTouchId >= 0 && buttonTouchId < Input.touchCount) {
			Touch myTouch = Input.GetTouch (buttonTouchId);
			currentTouchPhase = myTouch.phase;
			Vector3 touchPos = uiCamera.ScreenToWorldPoint(new Vector3(myTouch.position.x, myTouch.position.y, 0));
			switch (currentTouchPhase){
			case TouchPhase.Began:
				touchStartPosition = new Vector2(myTouch.position.x,myTouch.position.y);
				break;
			case TouchPhase.Moved:

				if(buttonHold){
					
					if(myTouch.position.x < touchStartPosition.x - touchDeadSpace){
						isLeftButtonHold = true;
						isRightButtonHold = false;
						dpad.Left();
						
					}else if(myTouch.position.x > touchStartPosition.x + touchDeadSpace){
						
						isRightButtonHold = true;
						isLeftButtonHold = false;
						dpad.Right();
						
					}else{
						
						isRightButtonHold = false;
						isLeftButtonHold = false;
						dpad.Neutral();
						// Inside the dead zone the player stops sideways motion but the hold stays
						// active.
						playerController.SetHorizontalSpeed(0);
					}
				}
				break;
			case TouchPhase.Ended:
				isRightButtonHold = false;
				isLeftButtonHold = false;
				leftHoldTime = 0;
				rightHoldTime = 0;
				buttonHold = false;
				// Remembers the finished touch index so other code can tell which touch just
				// ended.
				previousTouchId = buttonTouchId;
				buttonTouchId = -1;
				dpad.Release();
				playerController.SetHorizontalSpeed(0);
				break;
			}
		}
			// Runs every frame, not only on touch events, so speed keeps ramping while the finger
			// rests past the dead zone.
			if(isLeftButtonHold) {
			leftHoldTime += Time.deltaTime;
			// Left passes negative hold time; after one second of hold the clamp keeps speed at
			// -1.
			playerController.SetHorizontalSpeed(ConvertToTouchControl(-leftHoldTime));
			}
			else if(isRightButtonHold) {
			rightHoldTime += Time.deltaTime;
			playerController.SetHorizontalSpeed(ConvertToTouchControl(rightHoldTime));		
			}
	}

	public void OnButtonPress(){
		previousTouchId = buttonTouchId;
		// Assumes the touch that pressed the button is the newest one, the last index in
		// Input.touches.
		buttonTouchId = Input.touchCount -1;
		buttonHold = true;
		dpad.Touch();
	}

	public void OnButtonRelase(){
		
	}

	//This is the converter. Takes seconds of hold time into the designers desired speed
	public float ConvertToTouchControl(float touchVal) {

		// Speed equals seconds held, clamped to [-1, 1]; e.g. 0.4 s held gives 0.4, 2 s gives 1.
		float desiredSpeed = Mathf.Clamp(touchVal, -1, 1);

		return desiredSpeed;
	}
}

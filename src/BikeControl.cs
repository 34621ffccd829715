/*
 * Turns on-screen button presses and device tilt into steering, throttle and brake for the
 * Motorbike component on the same object. Start restores the saved control mode, shows the left
 * and right buttons only in button mode, and hooks pointer-down and pointer-up handlers that set
 * the input fields. Update eases the button steering toward its target, and FixedUpdate passes
 * either that value or a tilt-based value to bike.Move. OnSwitchControlButton flips between the
 * two modes and saves the choice.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class BikeControl : MonoBehaviour {
    public SteerControl steerControl;
    Motorbike bike;
    /// <summary>
    /// Pressed flags, 1 while held and 0 otherwise; holding both buttons cancels to straight.
    /// </summary>
    int left, right;
    /// <summary>
    /// accel is 1 while held; brake is -1 while held; both are 0 when released.
    /// </summary>
    float accel, brake;

    float currentSteering;
    float steeringVelocity;

    void Start() {
		steerControl = SavedData.Instance.ControlType;
        bike = GetComponent<Motorbike>();

        GameUI.Instance.leftButton.gameObject.SetActive(steerControl == SteerControl.Buttons);
        GameUI.Instance.rightButton.gameObject.SetActive(steerControl == SteerControl.Buttons);
    
		AddListener(GameUI.Instance.leftButton, EventTriggerType.PointerDown, OnLeftButtonDown);
		AddListener(GameUI.Instance.leftButton, EventTriggerType.PointerUp, OnLeftButtonUp);

		AddListener(GameUI.Instance.rightButton, EventTriggerType.PointerDown, OnRightButtonDown);
		AddListener(GameUI.Instance.rightButton, EventTriggerType.PointerUp, OnRightButtonUp);

		AddListener(GameUI.Instance.accelButton, EventTriggerType.PointerDown, OnAccelButtonDown);
		AddListener(GameUI.Instance.accelButton, EventTriggerType.PointerUp, OnAccelButtonUp);

		AddListener(GameUI.Instance.brakeButton, EventTriggerType.PointerDown, OnBrakeButtonDown);
        AddListener(GameUI.Instance.brakeButton, EventTriggerType.PointerUp, OnBrakeButtonUp);
	}

	/// <summary>
	/// Wraps a parameterless action in a new EventTrigger entry and ignores the event data, so each
	/// call adds one more entry to the button.
	/// </summary>
	void AddListener(EventTrigger button, EventTriggerType eventType, UnityAction action) {
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = eventType;
		entry.callback.AddListener((data) => { action(); });
		button.triggers.Add(entry);
	}

    void Update() {
        // Target is -1 for left only, 1 for right only, and 0 for both or neither; SmoothDamp with
        // a 0.15 s smooth time eases toward it, and steeringVelocity carries its state between
        // frames.
        currentSteering = Mathf.SmoothDamp(currentSteering,
                            left > 0 ? (right > 0 ? 0 : -1) : (right > 0 ? 1 : 0),
                            ref steeringVelocity, 0.15f);
    }

    void FixedUpdate() {
		if(steerControl == SteerControl.Buttons) {
			bike.Move(currentSteering, accel, brake);
	    }
	    else {
	    	// Squaring the tilt damps small tilts and the sign restores direction: x = 0.2 gives
	    	// 0.04 * 8 = 0.32, and any |x| above about 0.354 reaches the clamp at 1.
	    	float steering = Mathf.Clamp(Input.acceleration.x * Input.acceleration.x * 8 * Mathf.Sign(Input.acceleration.x), -1, 1);
	    	bike.Move(steering, accel, brake);
	    }
    }

    public void OnSwitchControlButton() {
    	steerControl = steerControl == SteerControl.Buttons ? SteerControl.Acceleration : SteerControl.Buttons;

    	GameUI.Instance.leftButton.gameObject.SetActive(steerControl == SteerControl.Buttons);
        GameUI.Instance.rightButton.gameObject.SetActive(steerControl == SteerControl.Buttons);

    	//reset buttons pressing
    	right = left = 0;

    	// Persists the new mode so the next Start restores it.
    	SavedData.Instance.ControlType = steerControl;
    }

    #region buttons_handlers
    public void OnAccelButtonDown() { accel = 1; }
    public void OnAccelButtonUp() { accel = 0; }
    public void OnBrakeButtonDown() { brake = -1; }
    public void OnBrakeButtonUp() { brake = 0; }
    public void OnLeftButtonDown() { left = 1; }
    public void OnLeftButtonUp() { left = 0; }
    public void OnRightButtonDown() { right = 1; }
    public void OnRightButtonUp() { right = 0; }
    #endregion
}

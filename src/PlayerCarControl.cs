/*
 * Drives a PlayerCar with three steering modes: device tilt, left and right buttons, and a touch
 * steering wheel. Start restores the saved mode and hooks the mode-switch buttons and
 * press/release lambdas. It also works out the wheel radius in screen pixels. Update computes
 * currentSteering for the active mode, and FixedUpdate passes it with accel and brake to car.Move.
 * SwitchSteerControl saves the mode and sets which controls are visible and which switch buttons
 * are clickable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
public class PlayerCarControl : MonoBehaviour {
	SteerControl steerControl;
	PlayerCar car;
	int left, right;
	float accel, brake;

	float currentSteering;
	float steeringVelocity;
	[Range(10, 350), SerializeField]
	float maxWheelAngle;
	float currentWheelAngle, targetWheelAngle;
	float wheelAngleVelocity;

	bool isWheelTouched;
	int touchFinger;
	RectTransform wheel;
	float wheelRadius;
	/// <summary>
	/// Previous touch point relative to the wheel centre in screen pixels, used to measure how far
	/// the finger has turned.
	/// </summary>
	Vector3 lastWheelTouchPos;

	void Start () {
		SwitchSteerControl(SavedData.Instance.ControlType);
		car = GetComponent<PlayerCar>();

		GameUI.Instance.leftButton.gameObject.SetActive(steerControl == SteerControl.Buttons);
		GameUI.Instance.rightButton.gameObject.SetActive(steerControl == SteerControl.Buttons);

		GameUI.Instance.switch2Acceleration.onClick.AddListener(() => { SwitchSteerControl(SteerControl.Acceleration); });
		GameUI.Instance.switch2Buttons.onClick.AddListener(() => { SwitchSteerControl(SteerControl.Buttons); });
		// Clears any tracked touch so a new drag has to start on the wheel.
		GameUI.Instance.switch2Wheel.onClick.AddListener(() => { SwitchSteerControl(SteerControl.Wheel); isWheelTouched = false;});

		AddListener(GameUI.Instance.leftButton, EventTriggerType.PointerDown, () => { left = 1; });
		AddListener(GameUI.Instance.leftButton, EventTriggerType.PointerUp, () => { left = 0; });

		AddListener(GameUI.Instance.rightButton, EventTriggerType.PointerDown, () => { right = 1; });
		AddListener(GameUI.Instance.rightButton, EventTriggerType.PointerUp, () => { right = 0; });

		AddListener(GameUI.Instance.accelButton, EventTriggerType.PointerDown, () => { accel = 1; });
		AddListener(GameUI.Instance.accelButton, EventTriggerType.PointerUp, () => { accel = 0; });

		AddListener(GameUI.Instance.brakeButton, EventTriggerType.PointerDown, () => { brake = -1; });
		AddListener(GameUI.Instance.brakeButton, EventTriggerType.PointerUp, () => { brake = 0; });

		wheel = GameUI.Instance.wheel;
		// Pixel radius is the wheel's share of canvas height times screen height, halved. Example:
		// a 300-high wheel on a 1080-high canvas and a 2160-pixel screen gives 300.
		wheelRadius = 0.5f * (wheel.rect.height / wheel.root.GetComponent<RectTransform>().rect.height) * Screen.height;
	}
	void AddListener(EventTrigger button, EventTriggerType eventType, UnityAction action) {
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = eventType;
		entry.callback.AddListener((data) => { action(); });
		button.triggers.Add(entry);
	}
	void Update () {
		switch(steerControl) {
			// Squared tilt with sign; x = 0.2 gives 0.24, and |x| above about 0.41 reaches the
			// clamp at 1.
			case SteerControl.Acceleration: currentSteering = Mathf.Clamp(Input.acceleration.x * Input.acceleration.x * 6 * Mathf.Sign(Input.acceleration.x), -1, 1); break;
			case SteerControl.Buttons:
				currentSteering = Mathf.SmoothDamp(currentSteering,
							left > 0 ? (right > 0 ? 0 : -1) : (right > 0 ? 1 : 0),
							ref steeringVelocity, 0.35f);
				break;
			case SteerControl.Wheel: UpdateWheelControl();
				break;
		}
	}

	void FixedUpdate () {
		car.Move(currentSteering, accel, brake);
	}
	void SwitchSteerControl(SteerControl control) {
		steerControl = control;
		// Releases held buttons so steering does not stay stuck after a switch.
		right = left = 0;
		SavedData.Instance.ControlType = steerControl;

		GameUI.Instance.leftButton.gameObject.SetActive(steerControl == SteerControl.Buttons);
		GameUI.Instance.rightButton.gameObject.SetActive(steerControl == SteerControl.Buttons);
		GameUI.Instance.wheel.gameObject.SetActive(steerControl == SteerControl.Wheel);

		// The switch button for the active mode is disabled.
		GameUI.Instance.switch2Wheel.interactable = steerControl != SteerControl.Wheel;
		GameUI.Instance.switch2Acceleration.interactable = steerControl != SteerControl.Acceleration;
		GameUI.Instance.switch2Buttons.interactable = steerControl != SteerControl.Buttons;
	}

	void UpdateWheelControl() {
		// Follows only the grabbing finger and ignores points within 10% of the radius of the
		// centre. The grab ends on Ended or Canceled, or when that finger is no longer reported.
		if(isWheelTouched) {
			bool finished = true;
			for(int i = 0; i < Input.touchCount; i++) {
				Touch t = Input.GetTouch(i);
				if(t.fingerId == touchFinger) {
					Vector3 newWheelTouchPos = new Vector3(t.position.x - wheel.position.x, t.position.y - wheel.position.y, 0);
					if(newWheelTouchPos.magnitude > 0.1f * wheelRadius) {
						RotateWheel(lastWheelTouchPos, newWheelTouchPos);
						lastWheelTouchPos = newWheelTouchPos;
					}
					if(t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled) {
						finished = false;
					}
					break;
				}
			}
			isWheelTouched = !finished;
		}
		else {
			// With no grab, the target angle snaps to 0, so the wheel image resets at once while
			// steering eases back.
			targetWheelAngle = 0;
			for(int i = 0; i < Input.touchCount; i++) {
				Touch t = Input.GetTouch(i);
				if(t.phase == TouchPhase.Began) {
					Vector3 touchPos = new Vector3(t.position.x - wheel.position.x, t.position.y - wheel.position.y, 0);
					// Only a touch that begins inside the wheel circle grabs it, and the first
					// such touch wins.
					if(touchPos.magnitude < wheelRadius) {
						isWheelTouched = true;
						touchFinger = t.fingerId;
						// A touch right at the centre has no usable direction, so straight up is
						// used as the reference.
						lastWheelTouchPos = touchPos.sqrMagnitude < 0.01f ? Vector3.up : touchPos;
						break;
					}
				}
			}
		}

		// The image shows the raw target, while steering follows the smoothed angle.
		wheel.localRotation = Quaternion.Euler(0, 0, targetWheelAngle);
		currentWheelAngle = Mathf.SmoothDamp(currentWheelAngle, targetWheelAngle, ref wheelAngleVelocity, 0.35f);
		// A positive z rotation is counterclockwise, which maps to negative steering; with
		// maxWheelAngle 90, an angle of 45 gives -0.5.
		currentSteering = -currentWheelAngle / maxWheelAngle;
	}
#region wheel_helpers
	/// <summary>
	/// Vector3.Angle is unsigned, from 0 to 180, so the z of the cross product gives the sign,
	/// positive for counterclockwise motion. The angle is added to the target, which is clamped to
	/// ±maxWheelAngle.
	/// </summary>
	void RotateWheel(Vector3 point1, Vector3 point2) {
		float angle = Vector3.Angle(point1, point2) * Mathf.Sign(Vector3.Cross(point1, point2).z);
		targetWheelAngle = Mathf.Clamp(targetWheelAngle + angle, -maxWheelAngle, maxWheelAngle);
	}
	#endregion
}

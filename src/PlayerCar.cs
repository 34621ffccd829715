using UnityEngine;

/// <summary>
/// The player's vehicle, a plain model with no wheels: the pedals change the forward speed within the
/// top speed, and the steering moves it sideways. It writes the HUD and the cockpit, and a crash into
/// traffic stops it and opens the end menu.
/// </summary>
public class PlayerCar : MonoBehaviour
{
	public float acceleration = 8;

	public float braking = 16;

	public float topSpeed = 40;

	public float reverseSpeed = 8;

	public float sideSpeed = 8;

	public float cabinWheelAngle = 120;

	private Rigidbody rb;

	private float speed;

	private float steering;

	private float startZ;

	private float runTime;

	/// <summary>
	/// 0 when stopped, 1 at top speed.
	/// </summary>
	public float Revs { get { return Mathf.Abs(speed) / topSpeed; } }

	public bool Stopped { get { return speed == 0; } }

	void Start()
	{
		rb = GetComponent<Rigidbody>();
		startZ = transform.position.z;
		// The camera button switches the cockpit view off and on again.
		GameUI.Instance.cameraButton.onClick.AddListener(() => { GameUI.Instance.cabin.gameObject.SetActive(!GameUI.Instance.cabin.gameObject.activeSelf); });
	}

	/// <summary>
	/// Steering -1 (left) to 1 (right), accel 0 to 1, brake -1 to 0: the brake slows the vehicle and,
	/// once stopped, reverses it.
	/// </summary>
	public void Move(float steering, float accel, float brake)
	{
		this.steering = steering;
		float before = speed;
		speed = Mathf.Clamp(speed + (accel * acceleration + brake * braking) * Time.fixedDeltaTime, -reverseSpeed, topSpeed);
		if (before > 0 && speed < 0)
		{
			// Stops for one step before reversing.
			speed = 0;
		}
		rb.velocity = new Vector3(steering * sideSpeed * Revs, 0, speed);
	}

	void Update()
	{
		runTime += Time.deltaTime;
		GameUI.Instance.speed.text = (int)(Mathf.Abs(speed) * 3.6f) + " km/h";
		GameUI.Instance.distance.text = (int)(transform.position.z - startZ) + " m";
		GameUI.Instance.time.text = string.Format("{0}:{1:00}", (int)runTime / 60, (int)runTime % 60);
		GameUI.Instance.cabin.SetRPMIndicator(Revs);
		GameUI.Instance.cabin.SetSpeedIndicator(speed / topSpeed);
		GameUI.Instance.cabin.wheel.localRotation = Quaternion.Euler(0, 0, -steering * cabinWheelAngle);
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.collider.gameObject.layer == 13 || collision.collider.gameObject.layer == 12)
		{
			speed = 0;
			rb.velocity = Vector3.zero;
			GameUI.Instance.gameEndMenu.SetActive(true);
			Time.timeScale = 0;
		}
	}

	/// <summary>
	/// Clears the crash: the run goes on from a standstill.
	/// </summary>
	public virtual void Repair()
	{
		speed = 0;
		rb.velocity = Vector3.zero;
	}
}

/*
 * Plays the bike's engine, signal and crash audio. Start picks each clip for
 * SavedData.Instance.CurrentVehicle, starts the engine loop at zero volume, and adds pointer
 * handlers to GameUI.Instance's accel and signal triggers, which GameUI sets in its Awake. Each
 * FixedUpdate fades engine volume toward 0 or 1 depending on bike.Stopped and sets pitch from
 * bike.Revs. Contacts with two specific layers play the crash clip, and the bike's CrashSound flag
 * keeps it from replaying.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BikeSound : MonoBehaviour
{
	private Motorbike bike;

	public AudioSource engineSource;

	public AudioSource signalSource;

	public AudioSource crashSource;

	public AudioClip[] engineLoopClips;

	public AudioClip[] engineStartClips;

	public AudioClip[] accelClips;

	public AudioClip[] signalClips;

	public AudioClip brakeClip;

	public AudioClip crashSound;

	private bool stopped;

	/// <summary>
	/// One SmoothDamp velocity shared by fade-in and fade-out, carried from one FixedUpdate step to
	/// the next.
	/// </summary>
	private float volumeVelocity;

	private void Start()
	{
		bike = GetComponent<Motorbike>();
		// Each per-vehicle clip array is indexed by CurrentVehicle, so every array needs an entry
		// for every vehicle index.
		engineSource.clip = engineLoopClips[SavedData.Instance.CurrentVehicle];
		engineSource.volume = 0f;
		engineSource.Play();
		stopped = true;
		signalSource.clip = signalClips[SavedData.Instance.CurrentVehicle];
		crashSource.clip = crashSound;
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerDown;
		entry.callback.AddListener(delegate
		{
			OnAccelButtonDown();
		});
		GameUI.Instance.accelButton.triggers.Add(entry);
		entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerDown;
		entry.callback.AddListener(delegate
		{
			OnSignalButtonDown();
		});
		GameUI.Instance.signalButton.triggers.Add(entry);
		// The signal button gets both PointerDown and PointerUp entries, so the signal sound lasts
		// only while the button is held.
		entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerUp;
		entry.callback.AddListener(delegate
		{
			OnSignalButtonUp();
		});
		GameUI.Instance.signalButton.triggers.Add(entry);
	}

	private void FixedUpdate()
	{
		if (bike.Stopped)
		{
			stopped = true;
			// SmoothDamp only approaches its target, so once volume falls to 0.05 or below it is
			// set straight to 0.
			if (engineSource.volume > 0.05f)
			{
				engineSource.volume = Mathf.SmoothDamp(engineSource.volume, 0f, ref volumeVelocity, 0.5f, float.PositiveInfinity, Time.fixedDeltaTime);
			}
			else
			{
				engineSource.volume = 0f;
			}
		}
		else
		{
			if (stopped)
			{
				// stopped is set in Start and whenever the bike halts, so the start clip plays on
				// the first moving step after each stop.
				stopped = false;
				engineSource.PlayOneShot(engineStartClips[SavedData.Instance.CurrentVehicle]);
			}
			// Same approach upward: above 0.95 the volume is set to exactly 1.
			if (engineSource.volume < 0.95f)
			{
				engineSource.volume = Mathf.SmoothDamp(engineSource.volume, 1f, ref volumeVelocity, 0.5f, float.PositiveInfinity, Time.fixedDeltaTime);
			}
			else
			{
				engineSource.volume = 1f;
			}
		}
		// Example: Revs 0 gives pitch 0.6, and Revs 1 gives 1.1.
		engineSource.pitch = bike.Revs * 0.5f + 0.6f;
	}

	private void OnAccelButtonDown()
	{
		engineSource.PlayOneShot(accelClips[SavedData.Instance.CurrentVehicle]);
	}

	private void OnSignalButtonDown()
	{
		signalSource.Play();
	}

	private void OnSignalButtonUp()
	{
		signalSource.Stop();
	}

	private void OnCollisionEnter(Collision collision)
	{
		if (collision.collider.gameObject.layer == 13 || collision.collider.gameObject.layer == 12)
		{
			// The crash clip plays only if the flag was still false, and the flag is then set, so
			// later contacts stay silent while it remains true.
			if (!bike.CrashSound)
			{
				crashSource.Play();
			}
			bike.SetCrashSound(true);
		}
	}
}

using UnityEngine;

/// <summary>
/// The motorbike drives as the PlayerCar does, and keeps BikeSound's flag that stops the crash sound from
/// replaying until the bike is repaired.
/// </summary>
public class Motorbike : PlayerCar
{
	private bool crashSound;

	public bool CrashSound { get { return crashSound; } }

	public void SetCrashSound(bool value)
	{
		crashSound = value;
	}

	public override void Repair()
	{
		base.Repair();
		crashSound = false;
	}
}

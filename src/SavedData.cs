using UnityEngine;

/// <summary>
/// The game's saved settings, kept in PlayerPrefs and written at once on every set. Vehicle 0 is open
/// from the start; any other stays locked until UnlockVehicle.
/// </summary>
public class SavedData
{
	private static SavedData instance;

	public static SavedData Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new SavedData();
			}
			return instance;
		}
	}

	public SteerControl ControlType
	{
		get { return (SteerControl)PlayerPrefs.GetInt("ControlType", (int)SteerControl.Buttons); }
		set { Save("ControlType", (int)value); }
	}

	public int CurrentVehicle
	{
		get { return PlayerPrefs.GetInt("CurrentVehicle", 0); }
		set { Save("CurrentVehicle", value); }
	}

	public bool IsUnlocked(int vehicle)
	{
		return vehicle == 0 || PlayerPrefs.GetInt("Unlocked" + vehicle, 0) == 1;
	}

	public void UnlockVehicle(int vehicle)
	{
		Save("Unlocked" + vehicle, 1);
	}

	private void Save(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}
}

/*
 * Runs the game scene's HUD. It exposes its buttons and triggers to other scripts through the
 * static Instance and shows only the cabin for the current vehicle. It also handles back, repeat
 * and continue. Continue shows a rewarded video, and only a finished view hides the end menu,
 * repairs the player, resets obstacles and sets timeScale back to 1.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class GameUI : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake so other scripts can read it from their own Start.
	/// </summary>
	public static GameUI Instance;

	public Text distance;

	public Text speed;

	public Text time;

	public Button backButton;

	public Button cameraButton;

	public Button switch2Acceleration;

	public Button switch2Buttons;

	public Button switch2Wheel;

	public EventTrigger signalButton;

	public EventTrigger accelButton;

	public EventTrigger brakeButton;

	public EventTrigger leftButton;

	public EventTrigger rightButton;

	public RectTransform wheel;

	public GameObject gameEndMenu;

	public Button repeatButtom;

	public Button continueButton;

	[SerializeField]
	private Cabin[] cabins;

	[HideInInspector]
	public Cabin cabin;

	private void Awake()
	{
		Instance = this;
		backButton.onClick.AddListener(OnBackButton);
		repeatButtom.onClick.AddListener(OnRepeatButton);
		continueButton.onClick.AddListener(OnContinueButton);
		// Cabins are indexed by CurrentVehicle, so the array needs one entry per vehicle; the loop
		// leaves only that cabin active.
		cabin = cabins[SavedData.Instance.CurrentVehicle];
		for (int i = 0; i < cabins.Length; i++)
		{
			cabins[i].gameObject.SetActive(i == SavedData.Instance.CurrentVehicle);
		}
	}

	private void Start()
	{
		// Time.timeScale is global and outlives scene loads, so the scene sets normal speed when
		// it starts.
		Time.timeScale = 1f;
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
            OnBackButton();
		}
	}

	private void OnBackButton()
	{
        SoundPlayer.Instance.PlayClick();
        SceneManager.LoadScene("Start");

        AdmobController.Instance.SceneLoading();
    }

	private void OnRepeatButton()
	{
        SoundPlayer.Instance.PlayClick();
        SceneManager.LoadScene("Game");
	}

    private void OnContinueButton()
    {
        string zoneId = "rewardedVideo";
        SoundPlayer.Instance.PlayClick();
        // If no ad is ready, the tap only plays the click sound.
        if (!Advertisement.IsReady(zoneId))
        {
            return;
        }
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show(zoneId, options);
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Skipped and Failed fall through with no change, leaving the end menu shown.
            case ShowResult.Finished:
                gameEndMenu.SetActive(false);
                Environment.Instance.player.GetComponent<PlayerCar>().Repair();
                Environment.Instance.ResetObstacles();
                Time.timeScale = 1;
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }
}

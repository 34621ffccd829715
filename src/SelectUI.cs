/*
 * Runs the vehicle select screen. Awake numbers each item button by its array index, shows its
 * open or closed sprite from SavedData.IsUnlocked, and attaches a click trigger. Tapping an
 * unlocked item stores it as CurrentVehicle and loads the Game scene. A locked item is remembered
 * in openingItem and opens a popup whose OK button shows a rewarded video. A finished view unlocks
 * that vehicle and swaps its sprite. Escape closes the popup when it is open and otherwise returns
 * to Start.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class SelectUI : MonoBehaviour
{
	[System.Serializable]
	public class ItemButton
	{
		/// <summary>
		/// Set in Awake to the array index, which is also the vehicle index passed to SavedData.
		/// </summary>
		[HideInInspector] public int itemID;
		public Image image;
		public Sprite openedSprite;
		public Sprite closedSprite;
	}

	public ItemButton[] itemButtons;

	public GameObject popup;

	public GameObject okButton;

	public GameObject closeButton;

	public Text message;

	/// <summary>
	/// Index of the locked item whose popup is open; HandleShowResult reads it once the ad
	/// finishes.
	/// </summary>
	private int openingItem; 

	private void Awake()
	{
		for (int i = 0; i < itemButtons.Length; i++)
		{
			itemButtons[i].itemID = i;
			itemButtons[i].image.sprite = (SavedData.Instance.IsUnlocked(i) ? itemButtons[i].openedSprite : itemButtons[i].closedSprite);
			EventTrigger trigger = itemButtons[i].image.gameObject.AddComponent<EventTrigger>();
			EventTrigger.Entry entry = new EventTrigger.Entry();
			entry.eventID = EventTriggerType.PointerClick;
			// A per-iteration copy, so each closure keeps its own index instead of sharing the
			// loop variable, which would end at itemButtons.Length.
			int id = i;
			entry.callback.AddListener(delegate
			{
				OnItemButton(id);
			});
			trigger.triggers.Add(entry);
		}
		// Button components are added to the popup objects at runtime rather than in the scene.
		closeButton.AddComponent<Button>().onClick.AddListener(OnClosePopupButton);
		okButton.AddComponent<Button>().onClick.AddListener(OnOkPopupButton);
		// Only a Russian system language replaces the message; other languages keep the scene's
		// text.
		if (Application.systemLanguage == SystemLanguage.Russian)
		{
			message.text = "Открыть новый элемент за просмотр рекламы?";
		}
	}
	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (popup.activeSelf)
			{
				OnClosePopupButton();
			}
			else
			{
				SceneManager.LoadScene("Start");
                AdmobController.Instance.SceneLoading();
            }
		}
	}

	public void OnItemButton(int itemID)
	{
        SoundPlayer.Instance.PlayClick();

        if (SavedData.Instance.IsUnlocked(itemID))
		{
			SavedData.Instance.CurrentVehicle = itemID;
			SceneManager.LoadScene("Game");
            AdmobController.Instance.SceneLoading();
        }
		else
		{
			openingItem = itemID;
			popup.SetActive(true); 
		}
	}

	public void OnClosePopupButton()
	{
        SoundPlayer.Instance.PlayClick();
        popup.SetActive(false);
	}

	public void OnOkPopupButton()
	{
        SoundPlayer.Instance.PlayClick();
        string zoneId = "rewardedVideo";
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
            case ShowResult.Finished:
                popup.SetActive(false);
                // Unlocks the last locked item tapped; Skipped and Failed keep the popup open.
                SavedData.Instance.UnlockVehicle(openingItem);
                itemButtons[openingItem].image.sprite = itemButtons[openingItem].openedSprite;
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }
}

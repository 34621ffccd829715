/*
 * Handles the title screen. Play plays the click, loads the Select scene and notifies
 * AdmobController. More Games opens a store search. Escape quits the application, which has no
 * effect in the Editor.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class StartScreen : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
        

    }

	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}

	public void OnPlayButton()
	{
        SoundPlayer.Instance.PlayClick();
        SceneManager.LoadScene("Select");
        AdmobController.Instance.SceneLoading();
	}

	public void OnMoreGamesButton()
	{
        SoundPlayer.Instance.PlayClick();
        Application.OpenURL("market://search?q=pub:ExampleStudio");
	}
}

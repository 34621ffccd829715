using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// One AdMob banner at the bottom of the screen, made on first use and kept across scenes. Every scene
/// change loads a new ad into it.
/// </summary>
public class AdmobController : MonoBehaviour
{
	private static AdmobController instance;

	private IBannerClient banner;

	public static AdmobController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameObject("AdmobController").AddComponent<AdmobController>();
			}
			return instance;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		banner = new BannerClient();
		banner.CreateBannerView("banner", AdSize.Banner, AdPosition.Bottom);
		banner.LoadAd(new AdRequest());
		banner.ShowBannerView();
	}

	public void SceneLoading()
	{
		banner.LoadAd(new AdRequest());
	}
}

/*
 * Persistent bootstrap object that survives scene loads, loads the start scene, and owns the ad
 * panel and sound controller that other scripts reach through the static instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class FrameworkInit : MonoBehaviour
{
	public static FrameworkInit instance;

	public LoadLevel.SceneName startScene = LoadLevel.SceneName.Lobby;

	public bool isPaySuccess;
	public const int needCountUnlock = 50;
	public GameObject soundController;

	public GameObject p_ads;
	private int adsID;
	public Image i_ads;
	public Sprite[] spx_ads;

	private string Link_Http = "http://www.shop.example";

	void Awake()
	{
		instance = this;
		if (Application.platform == RuntimePlatform.Android)
		{
			Debug.logger.logEnabled = false;
		}
		DontDestroyOnLoad(gameObject);
	}
	// Use this for initialization
	void Start()
	{
		Application.targetFrameRate = 45;
		GL.Clear(false, true, Color.black);
		init();
	}

	private void init()
	{
		p_ads.SetActive(false);
		LoadLevel.loadNewLevel(startScene.ToString());
	}

	public void showAds(int id = 0)
	{
		if (GameData.isDisAds == 1)
		{
			return;
		}
		// The id is kept so linkHttp knows which ad the player tapped; it also indexes spx_ads, so
		// it must be below that array's length.
		adsID = id;
		i_ads.sprite = spx_ads[adsID];
		p_ads.SetActive(true);
	}

	public void closeAds()
	{
		p_ads.SetActive(false);
	}

	public void linkHttp()
	{
		// Ad 1 opens the web shop link; any other ad opens this app's store page, and platforms
		// other than Android and iOS open nothing.
		if (adsID == 1)
		{
			Application.OpenURL(Link_Http);
		}
		else
		{
			switch (Application.platform)
			{
				case RuntimePlatform.Android:
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.PRILEZO.Celestialzy");
					break;
				case RuntimePlatform.IPhonePlayer:
					Application.OpenURL("https://itunes.apple.com/us/app/lds-celestial-dice/id1318618838?Is=1&mt=8");
					break;
			}
		}
	}

}

/*
 * Drives the lobby screen. It switches between the lobby, options, temple-facts and remove-ads
 * panels, mirrors sound and level choices into GameData and SelectLevelContorl, and starts the
 * remove-ads purchase. Start sets the static instance used by FactsCardControl and SdkContorl, and
 * shows ad 1 through FrameworkInit.
 */
using UnityEngine;
using UnityEngine.UI;

public class LobbyControl : MonoBehaviour
{
	public static LobbyControl instance;

	public Transform p_lobby;
	public Transform p_option;
	public GameObject p_templeFacts;

	public Transform level_toggle_group;
	public Transform sound_toggle_group;

	public Scrollbar sb_infor_value;
	public Transform ScrollView_Content;
	public Transform ScrollView_Content_text;
	public Text t_infor;
	private bool isShowFactsInfor;

	public GameObject p_removeAds;
	public GameObject b_removeAds;

	void Start()
	{
		instance = this;
		p_lobby.gameObject.SetActive(true);
		p_option.gameObject.SetActive(false);
		p_templeFacts.SetActive(false);
		p_removeAds.SetActive(false);
		if (GameData.isDisAds == 1)
		{
			b_removeAds.SetActive(false);
		}
		else
		{
			b_removeAds.SetActive(true);
		}
		ScrollView_Content.gameObject.SetActive(true);
		ScrollView_Content_text.gameObject.SetActive(false);
		// Sound toggle child 0 stands for off and child 1 for on, matching the 0/1 value of
		// GameData.isSoundOn.
		for (int i = 0; i < sound_toggle_group.childCount; i++)
		{
			if (GameData.isSoundOn == i)
			{
				sound_toggle_group.GetChild(i).GetComponent<Toggle>().isOn = true;
			}
			else
			{
				sound_toggle_group.GetChild(i).GetComponent<Toggle>().isOn = false;
			}
		}
		FrameworkInit.instance.showAds(1);
	}

	public void onClick_GamePlay()
	{
		LoadLevel.loadNewLevel(LoadLevel.SceneName.SelectLevel.ToString());
	}

	public void onClick_Option()
	{
		p_lobby.gameObject.SetActive(false);
		p_option.gameObject.SetActive(true);
	}

	public void onClick_OptionBack()
	{
		p_lobby.gameObject.SetActive(true);
		p_option.gameObject.SetActive(false);
		GameData.saveGameData();
	}

	/// <summary>
	/// Acts only when the child at this index is on, so a callback from a toggle being switched off
	/// changes nothing.
	/// </summary>
	public void changedLevel(int level)
	{
		if (level_toggle_group.GetChild(level).GetComponent<Toggle>().isOn)
		{
			if (SelectLevelContorl.level != level)
			{
				SelectLevelContorl.level = level;
			}
		}
	}

	/// <summary>
	/// Same pattern as changedLevel; isOn is both the child index and the stored value. The change
	/// reaches PlayerPrefs only when the options panel is closed.
	/// </summary>
	public void changedIsSound(int isOn)
	{
		if (sound_toggle_group.GetChild(isOn).GetComponent<Toggle>().isOn)
		{
			if (GameData.isSoundOn != isOn)
			{
				GameData.isSoundOn = isOn;
				if (isOn == 0)
				{
					FrameworkInit.instance.soundController.SetActive(false);
				}
				else
				{
					FrameworkInit.instance.soundController.SetActive(true);
				}
			}
		}
	}

	public void onClick_TempleFacts()
	{
		sb_infor_value.value = 1;
		p_lobby.gameObject.SetActive(false);
		p_templeFacts.SetActive(true);
	}

	/// <summary>
	/// Back first leaves a single fact's text and returns to the list; a second back returns to the
	/// lobby.
	/// </summary>
	public void onClick_TempleFactsBack()
	{
		if (isShowFactsInfor)
		{
			isShowFactsInfor = false;
			ScrollView_Content.gameObject.SetActive(true);
			ScrollView_Content_text.gameObject.SetActive(false);
		}
		else
		{
			p_lobby.gameObject.SetActive(true);
			p_templeFacts.SetActive(false);
		}

	}

	public void showFactsInfor(string text)
	{
		isShowFactsInfor = true;
		ScrollView_Content.gameObject.SetActive(false);
		ScrollView_Content_text.gameObject.SetActive(true);
		t_infor.text = text;
	}

	public void showRemoveAds()
	{
		p_lobby.gameObject.SetActive(false);
		p_removeAds.SetActive(true);
	}

	public void closeRemoveAds()
	{
		p_lobby.gameObject.SetActive(true);
		p_removeAds.SetActive(false);
	}

	public void onClick_PayRemoveAds()
	{
		// A completed payment, or running in the Windows editor, grants ad removal at once;
		// otherwise Android starts billing item 4, whose success SdkContorl.successCallBack
		// handles, and iOS does nothing.
		if (FrameworkInit.instance.isPaySuccess || Application.platform == RuntimePlatform.WindowsEditor)
		{
			GameData.isDisAds = 1;
			p_lobby.gameObject.SetActive(true);
			p_removeAds.SetActive(false);
			b_removeAds.SetActive(false);
			GameData.saveGameData();
		}
		else
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				SdkContorl.onbilling(4);
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{

			}
		}
	}

	public void linkHttp()
	{
		Application.OpenURL("https://www.lds.org/temples/list?lang=eng");
	}
}

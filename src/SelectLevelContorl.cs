/*
 * Runs the level and region picker. Locked board sizes show an unlock panel instead of the region
 * list. The chosen level and region are kept in static fields that GameControl reads after
 * setRegion loads the Game scene. Unlocking goes through payment or the editor shortcut.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectLevelContorl : MonoBehaviour
{
	public static SelectLevelContorl instance = null;
	public static int level;
	public static int regionIndex;

	public GameObject p_selectRegion;
	public GameObject p_selectLevel;
	public GameObject bn_back;
	public GameObject i_lock_8x8;
	public GameObject i_lock_8x9;
	public GameObject i_lock_9x10;
	public GameObject i_lock_10x10;

	public GameObject p_unlock;
	public GameObject b_unlock;
	public GameObject b_unlockBack;

	public Sprite[] spr_level;

	public Image i_level_need;
	public Image i_level_select;

	public Text t_needNum;

	[HideInInspector]
	public int selectLevelIndex;

	/// <summary>
	/// Each visit resets the choice to level 0 and region 0, and hides the lock icon of every tier
	/// already unlocked.
	/// </summary>
	void Start()
	{
		instance = this;
		level = 0;
		regionIndex = 0;
		if (GameData.isUnlock_8x8 == 1)
		{
			i_lock_8x8.SetActive(false);
		}
		if (GameData.isUnlock_8x9 == 1)
		{
			i_lock_8x9.SetActive(false);
		}
		if (GameData.isUnlock_9x10 == 1)
		{
			i_lock_9x10.SetActive(false);
		}
		if (GameData.isUnlock_10x10 == 1)
		{
			i_lock_10x10.SetActive(false);
		}
		p_selectLevel.SetActive(true);
		p_selectRegion.SetActive(false);
		p_unlock.SetActive(false);
	}

	/// <summary>
	/// Levels 4 to 7 require the 8x8, 8x9, 9x10 and 10x10 flags in turn; lower levels are always
	/// open.
	/// </summary>
	public void setLevel(int level)
	{
		bool isSelect = false;
		if (level == 4)
		{
			if (GameData.isUnlock_8x8 == 1)
			{
				isSelect = true;
			}
		}
		else if (level == 5)
		{
			if (GameData.isUnlock_8x9 == 1)
			{
				isSelect = true;
			}
		}
		else if (level == 6)
		{
			if (GameData.isUnlock_9x10 == 1)
			{
				isSelect = true;
			}
		}
		else if (level == 7)
		{
			if (GameData.isUnlock_10x10 == 1)
			{
				isSelect = true;
			}
		}
		else
		{
			isSelect = true;
		}

		if (isSelect)
		{
			SelectLevelContorl.level = level;
			p_selectLevel.SetActive(false);
			p_selectRegion.SetActive(true);
		}
		else
		{
			// The back button is hidden while the unlock panel is up; closeUnlock restores it.
			p_selectLevel.SetActive(false);
			bn_back.SetActive(false);
			showUnlock(level);
		}

	}
	public void setRegion(int index)
	{
		regionIndex = index;
		LoadLevel.loadNewLevel(LoadLevel.SceneName.Game.ToString());
	}

	public void OnClickBack()
	{
		if (p_selectLevel.activeInHierarchy)
		{
			LoadLevel.loadNewLevel(LoadLevel.SceneName.Lobby.ToString());
		}
		else if (p_selectRegion.activeInHierarchy)
		{
			p_selectLevel.SetActive(true);
			p_selectRegion.SetActive(false);
		}
	}

	public void showUnlock(int index_level)
	{
		p_unlock.SetActive(true);
		selectLevelIndex = index_level;
		// index_level is 4 to 7, so level 4 uses sprites 0 and 1 and level 7 uses 3 and 4;
		// spr_level needs at least five entries.
		i_level_need.sprite = spr_level[index_level - 4];
		i_level_select.sprite = spr_level[index_level - 3];

		// Shows the win count on the previous tier, the counter GameControl.showWin compares with
		// needCountUnlock.
		switch (index_level)
		{
			case 4:
				t_needNum.text = GameData.isPlayCount_6x6 + "";
				break;
			case 5:
				t_needNum.text = GameData.isPlayCount_8x8 + "";
				break;
			case 6:
				t_needNum.text = GameData.isPlayCount_8x9 + "";
				break;
			case 7:
				t_needNum.text = GameData.isPlayCount_9x10 + "";
				break;
			default:
				break;
		}

	}
	public void OnClickUnlock()
	{
		if (FrameworkInit.instance.isPaySuccess || Application.platform == RuntimePlatform.WindowsEditor)
			unlock(selectLevelIndex);
		else
		{
			SdkContorl.onbilling(0);
		}
	}

	/// <summary>
	/// The index is not used: any unlock sets all four tier flags, saves them, and clears every
	/// lock icon.
	/// </summary>
	public void unlock(int index)
	{
		GameData.isUnlock_8x8 = 1;
		GameData.isUnlock_8x9 = 1;
		GameData.isUnlock_9x10 = 1;
		GameData.isUnlock_10x10 = 1;
		GameData.saveGameData();
		if (GameData.isUnlock_8x8 == 1)
		{
			i_lock_8x8.SetActive(false);
		}
		if (GameData.isUnlock_8x9 == 1)
		{
			i_lock_8x9.SetActive(false);
		}
		if (GameData.isUnlock_9x10 == 1)
		{
			i_lock_9x10.SetActive(false);
		}
		if (GameData.isUnlock_10x10 == 1)
		{
			i_lock_10x10.SetActive(false);
		}
		closeUnlock();
	}

	public void closeUnlock()
	{
		bn_back.SetActive(true);
		p_selectLevel.SetActive(true);
		p_unlock.SetActive(false);
	}
}

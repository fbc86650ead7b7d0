/*
 * Holds unlock flags, win counters, and sound and ad settings as static fields mirrored to
 * PlayerPrefs by saveGameData and readGameData, plus the temple fact entries loaded at Awake.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{
	public static int isUnlock_8x8;
	public static int isUnlock_8x9;
	public static int isUnlock_9x10;
	public static int isUnlock_10x10;

	public static int isPlayCount_6x6;
	public static int isPlayCount_8x8;
	public static int isPlayCount_8x9;
	public static int isPlayCount_9x10;

	public static int isSoundOn = 1;

	public static int isDisAds = 0;

	public static string[] s_TempleInfor;

	void Awake()
	{
		readGameData();
		// Entries in the TempleInfor text are separated by '@'; FactsCardControl matches each
		// entry's first field.
		s_TempleInfor = MyTools.loadTxt("TempleInfor").Split('@');
	}

	public static void saveGameData()
	{

		PlayerPrefs.SetInt("isSoundOn", isSoundOn);
		PlayerPrefs.SetInt("isUnlock_8x8", isUnlock_8x8);
		PlayerPrefs.SetInt("isUnlock_8x9", isUnlock_8x9);
		PlayerPrefs.SetInt("isUnlock_9x10", isUnlock_9x10);
		PlayerPrefs.SetInt("isUnlock_10x10", isUnlock_10x10);

		PlayerPrefs.SetInt("isPlayCount_6x6", isPlayCount_6x6);
		PlayerPrefs.SetInt("isPlayCount_8x8", isPlayCount_8x8);
		PlayerPrefs.SetInt("isPlayCount_8x9", isPlayCount_8x9);
		PlayerPrefs.SetInt("isPlayCount_9x10", isPlayCount_9x10);

		PlayerPrefs.SetInt("isDisAds", isDisAds);
	}

	/// <summary>
	/// Needs FrameworkInit.instance already set, since it toggles the sound controller to match the
	/// stored setting.
	/// </summary>
	public static void readGameData()
	{
		// Defaults apply on first run: sound on, every tier locked, counters at zero, ads shown.
		isSoundOn = PlayerPrefs.GetInt("isSoundOn", 1);
		if (isSoundOn == 0)
		{
			FrameworkInit.instance.soundController.SetActive(false);
		}
		else
		{
			FrameworkInit.instance.soundController.SetActive(true);
		}
		isUnlock_8x8 = PlayerPrefs.GetInt("isUnlock_8x8", 0);
		isUnlock_8x9 = PlayerPrefs.GetInt("isUnlock_8x9", 0);
		isUnlock_9x10 = PlayerPrefs.GetInt("isUnlock_9x10", 0);
		isUnlock_10x10 = PlayerPrefs.GetInt("isUnlock_10x10", 0);

		isPlayCount_6x6 = PlayerPrefs.GetInt("isPlayCount_6x6", 0);
		isPlayCount_8x8 = PlayerPrefs.GetInt("isPlayCount_8x8", 0);
		isPlayCount_8x9 = PlayerPrefs.GetInt("isPlayCount_8x9", 0);
		isPlayCount_9x10 = PlayerPrefs.GetInt("isPlayCount_9x10", 0);

		isDisAds = PlayerPrefs.GetInt("isDisAds", 0);
	}
}

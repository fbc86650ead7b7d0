/*
 * Bridges in-app purchases to Android: onbilling asks the current activity to run its pay method,
 * and successCallBack applies the purchased item.
 */
using UnityEngine;

public class SdkContorl : MonoBehaviour {
    public static void onbilling(int index)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject curActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		// The Java call is posted to the activity's UI thread rather than made from Unity's
		// thread.
		curActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
		{
			curActivity.Call("pay", index);
		}));
	}

    /// <summary>
    /// Index 4 removes ads; any other index unlocks every tier, through SelectLevelContorl.unlock
    /// when that screen is live so its lock icons update too. Both branches save at once; a
    /// non-numeric index makes int.Parse throw.
    /// </summary>
    public void successCallBack(string index)
    {
        if (SelectLevelContorl.instance != null)
        {
            if (int.Parse(index) == 4)
            {
                if(LobbyControl.instance)
                {
                    LobbyControl.instance.p_removeAds.SetActive(false);
                    LobbyControl.instance.b_removeAds.SetActive(false);
                    LobbyControl.instance.p_lobby.gameObject.SetActive(true);
                }
                GameData.isDisAds = 1;
            }
            else
                SelectLevelContorl.instance.unlock(int.Parse(index));
            GameData.saveGameData();
        }
        else
        {
            if (int.Parse(index) == 4)
            {
                GameData.isDisAds = 1;
                if (LobbyControl.instance)
                {
                    LobbyControl.instance.p_removeAds.SetActive(false);
                    LobbyControl.instance.b_removeAds.SetActive(false);
                    LobbyControl.instance.p_lobby.gameObject.SetActive(true);
                }
            }
            else
            {
                GameData.isUnlock_8x8 = 1;
                GameData.isUnlock_8x9 = 1;
                GameData.isUnlock_9x10 = 1;
                GameData.isUnlock_10x10 = 1;
            }
            GameData.saveGameData();
        }
    }
}

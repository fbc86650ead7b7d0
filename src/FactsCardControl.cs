/*
 * Clicking this button finds the temple fact entry whose first field matches this GameObject's
 * name and shows it in the lobby's facts panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class FactsCardControl : MonoBehaviour
{
	private Button bn;
	public void Start()
	{
		bn = GetComponent<Button>();
		bn.onClick.AddListener(() =>
		{
			OnClick();
		});
	}

	public void OnClick()
	{
		// Stays empty when no entry matches, so the panel then shows blank text.
		string info = string.Empty;
		for (int i = 0; i < GameData.s_TempleInfor.Length; i++)
		{
			string[] s = MyTools.splitTxt(GameData.s_TempleInfor[i]);
			if (s[0].Trim().Equals(name))
			{
				info = GameData.s_TempleInfor[i];
				break;
			}
		}
		LobbyControl.instance.showFactsInfor(info);
	}
}

// The scenes that the editor would hold: each builder makes the objects with the game's own
// components, sets their fields and wires the buttons, as the scene file does in the engine.
// Art is blank: sprites have only a name.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Index order matters: it is the level number that the toggles and level buttons pass, indices
	/// 4 to 7 get lock images, and Game reads each name as columns x rows.
	/// </summary>
	public static readonly string[] levels = { "2x2", "4x3", "4x4", "6x6", "8x8", "8x9", "9x10", "10x10" };
	public static readonly string[] regions = { "americaW", "americaE", "utah", "canada", "soAmerica", "europe", "asia", "all" };

	public static void Register()
	{
		// The keys are the names given to SceneManager.LoadScene; a name missing here is reported
		// and nothing loads.
		Engine.scenes["StartHUD"] = StartHUD;
		Engine.scenes["Lobby"] = Lobby;
		Engine.scenes["SelectLevel"] = SelectLevel;
		Engine.scenes["Game"] = Game;
	}

	static void StartHUD()
	{
		GameObject root = new GameObject("Framework");
		FrameworkInit init = root.AddComponent<FrameworkInit>();
		root.AddComponent<GameData>();
		MusicControl music = root.AddComponent<MusicControl>();
		music.musicVolume = 1;
		music.sPlay = root.AddComponent<SoundPlay>();
		// The click plays for 0.1 s of game time, about three frames at 30 frames per second.
		music.ui_click = new AudioClip { name = "ui_click", length = 0.1f };
		root.AddComponent<SdkContorl>();
		init.soundController = Child("soundController", root);
		init.p_ads = Child("ads", root);
		init.i_ads = Image("Ad", init.p_ads, null);
		// The ad image gets its own button, so tapping the image itself calls linkHttp.
		init.i_ads.gameObject.AddComponent<Button>().onClick.AddListener(init.linkHttp);
		Button("Close Ad", init.p_ads, init.closeAds);
		// Neither sprite is assigned here; one is picked by index, and at start the second, shop
		// ad, is shown.
		init.spx_ads = new[] { new Sprite { name = "store ad" }, new Sprite { name = "shop ad" } };
	}

	static void Lobby()
	{
		GameObject root = new GameObject("Lobby");
		LobbyControl lobby = root.AddComponent<LobbyControl>();
		GameObject main = Child("lobby", root);
		lobby.p_lobby = main.transform;
		Button("Play", main, lobby.onClick_GamePlay);
		Button("Options", main, lobby.onClick_Option);
		Button("Temple Facts", main, lobby.onClick_TempleFacts);
		lobby.b_removeAds = Button("Remove Ads", main, lobby.showRemoveAds);
		Button("Temples List", main, lobby.linkHttp);

		GameObject option = Child("options", root);
		lobby.p_option = option.transform;
		lobby.level_toggle_group = Child("level", option).transform;
		for (int i = 0; i < levels.Length; i++)
		{
			// A copy per pass, so each listener keeps its own index rather than the loop
			// variable's final value.
			int level = i;
			Toggle(levels[i], lobby.level_toggle_group.gameObject, i == 0, on => lobby.changedLevel(level));
		}
		lobby.sound_toggle_group = Child("sound", option).transform;
		Toggle("Sound Off", lobby.sound_toggle_group.gameObject, false, on => lobby.changedIsSound(0));
		Toggle("Sound On", lobby.sound_toggle_group.gameObject, false, on => lobby.changedIsSound(1));
		Button("Back", option, lobby.onClick_OptionBack);

		lobby.p_templeFacts = Child("temple facts", root);
		lobby.sb_infor_value = Child("scrollbar", lobby.p_templeFacts).AddComponent<Scrollbar>();
		GameObject list = Child("list", lobby.p_templeFacts);
		lobby.ScrollView_Content = list.transform;
		foreach (string entry in GameData.s_TempleInfor)
		{
			// Each temple entry gets a button named by its first non-empty line, trimmed; no click
			// listener is wired here.
			Button(MyTools.splitTxt(entry)[0].Trim(), list, null).AddComponent<FactsCardControl>();
		}
		lobby.ScrollView_Content_text = Child("facts", lobby.p_templeFacts).transform;
		lobby.t_infor = Text("text", lobby.ScrollView_Content_text.gameObject);
		Button("Back", lobby.p_templeFacts, lobby.onClick_TempleFactsBack);

		lobby.p_removeAds = Child("remove ads", root);
		Button("Pay", lobby.p_removeAds, lobby.onClick_PayRemoveAds);
		Button("Close", lobby.p_removeAds, lobby.closeRemoveAds);
	}

	static void SelectLevel()
	{
		GameObject root = new GameObject("SelectLevel");
		SelectLevelContorl select = root.AddComponent<SelectLevelContorl>();
		select.p_selectLevel = Child("levels", root);
		GameObject[] buttons = new GameObject[levels.Length];
		for (int i = 0; i < levels.Length; i++)
		{
			int level = i;
			buttons[i] = Button(levels[i], select.p_selectLevel, () => select.setLevel(level));
		}
		// Buttons 4 to 7 are 8x8, 8x9, 9x10 and 10x10; each lock is a child of its button, so it
		// shows and hides with it.
		select.i_lock_8x8 = Image("8x8 lock", buttons[4], "lock").gameObject;
		select.i_lock_8x9 = Image("8x9 lock", buttons[5], "lock").gameObject;
		select.i_lock_9x10 = Image("9x10 lock", buttons[6], "lock").gameObject;
		select.i_lock_10x10 = Image("10x10 lock", buttons[7], "lock").gameObject;
		select.p_selectRegion = Child("regions", root);
		for (int i = 0; i < regions.Length; i++)
		{
			int region = i;
			Button(regions[i], select.p_selectRegion, () => select.setRegion(region));
		}
		// This Back is the root's own child, made before the unlock panel, so while that panel is
		// open a tap on Back finds this one first.
		select.bn_back = Button("Back", root, select.OnClickBack);

		select.p_unlock = Child("unlock", root);
		select.i_level_need = Image("needed level", select.p_unlock, null);
		select.i_level_select = Image("chosen level", select.p_unlock, null);
		select.t_needNum = Text("wins", select.p_unlock);
		select.b_unlock = Button("Unlock", select.p_unlock, select.OnClickUnlock);
		select.b_unlockBack = Button("Back", select.p_unlock, select.closeUnlock);
		// Skip(3) starts at 6x6, so spr_level[k] is named levels[k + 3]: spr_level[1] is 8x8.
		select.spr_level = levels.Skip(3).Select(l => new Sprite { name = l }).ToArray();
	}

	static void Game()
	{
		GameObject root = new GameObject("Game");
		GameControl game = root.AddComponent<GameControl>();
		game.s_cardBase = new Sprite { name = "back" };
		// Only the first seven regions get sprites, four each, named the region plus 1 to 4, so
		// utah gives utah1 to utah4.
		game.cardSprite = regions.Take(7).Select(r => new GameControl.CardsSprite
		{
			cardSprite = Enumerable.Range(1, 4).Select(k => new Sprite { name = r + k }).ToArray()
		}).ToArray();
		game.t_time = Text("time", root);
		game.cardView = Child("board", root).transform;
		Button("Replay", root, game.clickReplay);
		Button("Back", root, game.clickBack);

		game.p_win = Child("win", root);
		game.t_yourTime = Text("your time", game.p_win);
		game.t_bestTime = Text("best time", game.p_win);
		game.eff_lihua_1 = Image("fireworks 1", game.p_win, "fireworks").gameObject;
		game.eff_lihua_2 = Image("fireworks 2", game.p_win, "fireworks").gameObject;
		Button("Replay", game.p_win, game.clickReplay);
		Button("Back", game.p_win, game.clickBack);

		// The boards are prefabs: held under an inactive object, so that only their copies run.
		GameObject prefabs = Child("prefabs", root);
		// Inactive before the boards are added, so their CardControls are never awoken, started or
		// updated, and Host neither shows nor taps them.
		prefabs.SetActive(false);
		game.cardsViews = levels.Select(size =>
		{
			GameObject board = Child(size, prefabs);
			board.AddComponent<GridLayoutGroup>();
			// For 9x10 this gives 9 columns and 10 rows, so 90 cards.
			int columns = int.Parse(size.Split('x')[0]), rows = int.Parse(size.Split('x')[1]);
			for (int i = 0; i < columns * rows; i++)
			{
				// Row letter from i / columns, column number from i % columns + 1: in 4x3, i = 5
				// gives b2.
				Image($"{(char)('a' + i / columns)}{i % columns + 1}", board, "back").gameObject.AddComponent<CardControl>();
			}
			return board;
		}).ToArray();
	}

	static GameObject Child(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		// A new object starts as a root; SetParent takes it off Engine.roots.
		go.transform.SetParent(parent.transform);
		return go;
	}

	static GameObject Button(string name, GameObject parent, UnityAction click)
	{
		Button button = Child(name, parent).AddComponent<Button>();
		if (click != null)
		{
			button.onClick.AddListener(click);
		}
		return button.gameObject;
	}

	static Image Image(string name, GameObject parent, string sprite)
	{
		Image image = Child(name, parent).AddComponent<Image>();
		image.sprite = sprite == null ? null : new Sprite { name = sprite };
		return image;
	}

	static Text Text(string name, GameObject parent) => Child(name, parent).AddComponent<Text>();

	static void Toggle(string name, GameObject parent, bool isOn, UnityAction<bool> changed)
	{
		Toggle toggle = Child(name, parent).AddComponent<Toggle>();
		// The value is set before the listener is added, so building a toggle calls nothing.
		toggle.isOn = isOn;
		toggle.onValueChanged.AddListener(changed);
	}
}

/*
 * Runs the game through Host as a user would and checks the objects, GameData statics, printed
 * output and the saved PlayerPrefs file. xUnit makes a new instance per test, whose constructor
 * deletes the saved file, sends console output to a StringWriter and starts the game, so each test
 * begins at the lobby with nothing saved. Helpers tap objects by name, read the dealt board and a
 * card's sprite, and clear a board by tapping matching cards. Statics such as the instance fields
 * and GameData outlive a test, so tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the program does, from no saved data, and taps as a user would.
public class GameTests
{
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		File.Delete(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
		Console.SetOut(output);
		Host.Start();
	}

	/// <summary>
	/// Host.Line runs half a second after each tap, so a scene loaded by a tap is built before the
	/// next tap.
	/// </summary>
	static void Tap(params string[] names) => Array.ForEach(names, n => Host.Line(n));

	static List<CardControl> Cards()
	{
		// The dealt board is read as the first child of cardView.
		Transform board = GameControl.instance.cardView.GetChild(0);
		return Enumerable.Range(0, board.childCount).Select(i => board.GetChild(i).GetComponent<CardControl>()).ToList();
	}

	static string Face(CardControl card) => card.GetComponent<Image>().sprite.name;

	static void ClearBoard()
	{
		// Cards sharing an id are tapped in turn; a group of four is matched as two pairs.
		foreach (var same in Cards().GroupBy(c => c.id))
		{
			Tap(same.Select(c => c.name).ToArray());
		}
	}

	static SdkContorl Billing => FrameworkInit.instance.GetComponent<SdkContorl>();

	[Fact]
	public void Start_ShowsTheLobbyAndAd1()
	{
		Assert.True(LobbyControl.instance.p_lobby.gameObject.activeInHierarchy);
		Assert.True(FrameworkInit.instance.p_ads.activeSelf);
		Assert.Equal("shop ad", FrameworkInit.instance.i_ads.sprite.name);
		Assert.Equal(3, GameData.s_TempleInfor.Length);
	}

	[Fact]
	public void Ads_OpenTheirLinksAndClose()
	{
		Tap("Ad");
		Assert.Contains("OpenURL: http://www.shop.example", output.ToString());
		// Switches to the first sprite, whose link is the store page rather than the shop.
		FrameworkInit.instance.showAds(0);
		Tap("Ad", "Close Ad");
		Assert.Contains("OpenURL: https://play.google.com/store/", output.ToString());
		Assert.False(FrameworkInit.instance.p_ads.activeSelf);
	}

	[Fact]
	public void Play_OpensSelectLevel()
	{
		Tap("Play");
		// A destroyed instance converts to false though the reference is kept.
		Assert.False(LobbyControl.instance);
		Assert.True(SelectLevelContorl.instance.p_selectLevel.activeSelf);
	}

	[Fact]
	public void Options_SetTheLevelAndSoundAndBackSaves()
	{
		Tap("Options", "8x8", "Sound Off");
		Assert.Equal(4, SelectLevelContorl.level);
		Assert.Equal(0, GameData.isSoundOn);
		Assert.False(FrameworkInit.instance.soundController.activeSelf);
		// Changing the sound option saves nothing until Back.
		Assert.Equal(1, PlayerPrefs.GetInt("isSoundOn", 1));
		Tap("Back");
		Assert.Equal(0, PlayerPrefs.GetInt("isSoundOn", 1));
		Tap("Options", "Sound On");
		Assert.True(FrameworkInit.instance.soundController.activeSelf);
	}

	[Fact]
	public void TempleFacts_ShowAnEntryAndGoBack()
	{
		Tap("Temple Facts", "St. George");
		Assert.Equal(GameData.s_TempleInfor[1], LobbyControl.instance.t_infor.text);
		Tap("Back");
		Assert.True(LobbyControl.instance.ScrollView_Content.gameObject.activeInHierarchy);
		Tap("Back");
		Assert.True(LobbyControl.instance.p_lobby.gameObject.activeSelf);
		Assert.False(LobbyControl.instance.p_templeFacts.activeSelf);
	}

	[Fact]
	public void TempleFacts_AButtonWithNoEntryShowsNothing()
	{
		Tap("Temple Facts");
		// A list button whose name matches no entry, to check that the text is left empty.
		LobbyControl.instance.ScrollView_Content.GetChild(0).name = "Nowhere";
		Tap("Nowhere");
		Assert.Equal("", LobbyControl.instance.t_infor.text);
	}

	[Fact]
	public void RemoveAds_PayStaysUnpaidAndTheCallbackRemovesThem()
	{
		Tap("Close Ad", "Remove Ads", "Close");
		Assert.True(LobbyControl.instance.p_lobby.gameObject.activeSelf);
		Tap("Remove Ads", "Pay");
		// The purchase call is only printed, with no answer, so it stays unpaid until the callback
		// is made by hand.
		Assert.Contains("pay(4)", output.ToString());
		Assert.Equal(0, GameData.isDisAds);
		Assert.True(LobbyControl.instance.p_removeAds.activeSelf);
		// Product id 4 is the remove-ads purchase; 0, below, unlocks the locked sizes up to 10x10.
		Billing.successCallBack("4");
		Assert.False(LobbyControl.instance.b_removeAds.activeSelf);
		Assert.True(LobbyControl.instance.p_lobby.gameObject.activeSelf);
		Tap("Play", "Back");
		Assert.False(FrameworkInit.instance.p_ads.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("isDisAds", 0));
	}

	[Fact]
	public void Link_OpensTheTemplesList()
	{
		Tap("Temples List");
		Assert.Contains("OpenURL: https://www.lds.org/temples/list", output.ToString());
	}

	[Fact]
	public void SelectLevel_LockedLevelsAskToUnlock()
	{
		Tap("Play", "6x6");
		Assert.True(SelectLevelContorl.instance.p_selectRegion.activeSelf);
		Tap("Back", "8x8");
		SelectLevelContorl select = SelectLevelContorl.instance;
		Assert.True(select.p_unlock.activeSelf);
		Assert.Equal("0", select.t_needNum.text);
		Assert.Equal("6x6", select.i_level_need.sprite.name);
		Tap("Unlock");
		Assert.Contains("pay(0)", output.ToString());
		Assert.Equal(0, GameData.isUnlock_8x8);
		Billing.successCallBack("0");
		Assert.Equal(1, GameData.isUnlock_10x10);
		Assert.False(select.i_lock_8x8.activeSelf);
		Assert.False(select.p_unlock.activeSelf);
		Tap("8x8");
		Assert.Equal(4, SelectLevelContorl.level);
		Tap("Back", "Back");
		Assert.True(LobbyControl.instance);
	}

	[Fact]
	public void Region_OpensGameWithItsCards()
	{
		Tap("Play", "6x6", "utah");
		Sprite[] utah = GameControl.instance.cardSprite[2].cardSprite;
		Assert.Equal(36, Cards().Count);
		Assert.All(Cards(), c => Assert.Contains(c.s_card, utah));
		// Each id appears an even number of times, so every card has a partner.
		Assert.All(Cards().GroupBy(c => c.id), same => Assert.Equal(0, same.Count() % 2));
	}

	[Fact]
	public void Region7_DrawsFromEveryRegion()
	{
		Tap("Play", "2x2", "all");
		// Region 7, all, uses the 28 sprites of the seven regions, in order.
		Assert.Equal(GameControl.instance.cardSprite.SelectMany(s => s.cardSprite), GameControl.instance.cardsSpriteList);
	}

	[Fact]
	public void Play_FlipsMatchesAndFlipsBack()
	{
		Tap("Play", "4x3", "utah");
		List<CardControl> cards = Cards();
		CardControl a = cards[0], pair = cards.First(c => c != a && c.id == a.id), other = cards.First(c => c.id != a.id);
		// A second tap on an open card leaves it face up; the first tap starts the clock and plays
		// the click.
		Tap(a.name, a.name);
		Assert.Equal(a.s_card.name, Face(a));
		Assert.True(GameControl.instance.isStart);
		Assert.Same(MusicControl.instance.ui_click, FrameworkInit.instance.GetComponent<AudioSource>().clip);
		Tap(other.name);
		Assert.Equal(other.s_card.name, Face(other));
		// Tapping a again turns the unmatched other back while a stays up.
		Tap(a.name);
		Assert.Equal(a.s_card.name, Face(a));
		Assert.Equal("back", Face(other));
		Tap(pair.name);
		Assert.False(a);
		Assert.False(pair);
		// The matched pair is destroyed: 12 cards less 2 leave 10.
		Assert.Equal(10, Cards().Count);
		CardControl mismatch = Cards().First(c => c.id != other.id), third = Cards().First(c => c != other && c != mismatch);
		// A third card opened while two mismatched ones are up turns both back.
		Tap(other.name, mismatch.name, third.name);
		Assert.Equal("back", Face(other));
		Assert.Equal("back", Face(mismatch));
		Assert.Equal(third.s_card.name, Face(third));
		Assert.NotEqual("0.00s", GameControl.instance.t_time.text);
	}

	[Fact]
	public void Play_NoClickWithSoundOff()
	{
		Tap("Options", "Sound Off", "Back", "Play", "2x2", "utah", "a1");
		Assert.Null(FrameworkInit.instance.GetComponent<AudioSource>().clip);
	}

	[Fact]
	public void Win_ShowsTimesAndAd0AndSaves()
	{
		Tap("Close Ad", "Play", "2x2", "utah");
		ClearBoard();
		GameControl game = GameControl.instance;
		Assert.True(game.p_win.activeSelf);
		Assert.Equal(game.t_yourTime.text, game.t_bestTime.text);
		Assert.False(game.eff_lihua_2.activeSelf);
		Assert.Equal("store ad", FrameworkInit.instance.i_ads.sprite.name);
		Assert.True(FrameworkInit.instance.p_ads.activeSelf);
		Assert.Equal(game.t_yourTime.text, PlayerPrefs.GetFloat("bestTime0", 0).ToString("f2") + "  Seconds");
	}

	[Fact]
	public void Win_BestTimeIsReplacedOnlyByAFasterOne()
	{
		Tap("Play", "2x2", "utah");
		// A best time no real run can beat, so it is kept; then 999, which the next win replaces.
		PlayerPrefs.SetFloat("bestTime0", 0.01f);
		ClearBoard();
		Assert.Equal("0.01  Seconds", GameControl.instance.t_bestTime.text);
		PlayerPrefs.SetFloat("bestTime0", 999);
		Tap("Replay");
		ClearBoard();
		Assert.Equal(GameControl.instance.t_yourTime.text, GameControl.instance.t_bestTime.text);
	}

	[Fact]
	public void Win_MoreThan50WinsUnlockTheNextSize()
	{
		// Two wins take the count from 49 to 51; after the first, at 50, 8x8 is still locked, as
		// more than 50 are needed.
		GameData.isPlayCount_6x6 = 49;
		Tap("Play", "6x6", "asia");
		ClearBoard();
		Assert.Equal(0, GameData.isUnlock_8x8);
		Tap("Replay");
		ClearBoard();
		Assert.Equal(51, GameData.isPlayCount_6x6);
		Assert.Equal(1, PlayerPrefs.GetInt("isUnlock_8x8", 0));
		Tap("Back", "Play", "8x8", "asia");
		ClearBoard();
		Assert.True(GameControl.instance.eff_lihua_2.activeSelf);
	}

	[Fact]
	public void Replay_DealsANewBoardAndBackGoesToTheLobby()
	{
		Tap("Play", "4x3", "utah", "a1", "Replay");
		Assert.All(Cards(), c => Assert.Equal("back", Face(c)));
		Assert.Equal("0.00s", GameControl.instance.t_time.text);
		Assert.False(GameControl.instance.isStart);
		Tap("a1");
		Assert.Equal(Cards()[0].s_card.name, Face(Cards()[0]));
		Tap("Back");
		Assert.True(LobbyControl.instance);
	}

	[Fact]
	public void Callback_OutsideSelectLevelUnlocksAndInsideRemovesAds()
	{
		// Outside SelectLevel the callback with id 0 unlocks sizes; once Play has opened
		// SelectLevel, id 4 removes ads.
		Billing.successCallBack("0");
		Assert.Equal(1, GameData.isUnlock_8x8);
		Tap("Play");
		Billing.successCallBack("4");
		Assert.Equal(1, GameData.isDisAds);
		Assert.False(SelectLevelContorl.instance.i_lock_8x8.activeSelf);
	}

	[Fact]
	public void SavedData_IsReadBackAtTheNextStart()
	{
		Tap("Options", "Sound Off", "Back");
		GameData.isPlayCount_8x8 = 7;
		Billing.successCallBack("4");
		Billing.successCallBack("0");
		// A new start is a new process: the statics are back at their first values.
		GameData.isSoundOn = 1;
		GameData.isDisAds = GameData.isUnlock_9x10 = GameData.isPlayCount_8x8 = 0;
		Host.Start();
		Assert.Equal(0, GameData.isSoundOn);
		Assert.False(FrameworkInit.instance.soundController.activeSelf);
		Assert.False(FrameworkInit.instance.p_ads.activeSelf);
		Assert.Equal(1, GameData.isUnlock_9x10);
		Assert.Equal(7, GameData.isPlayCount_8x8);
	}
}

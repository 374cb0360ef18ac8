/*
 * Drives the menus from outside a run by sending the messages a button would to the player object,
 * then checking panels, labels, coins and saved prefs. Each test starts from empty PlayerPrefs, so
 * values set before Launch are what the first frame reads, and a later Launch rebuilds the scene
 * over whatever earlier steps saved. Store, share and sign-in calls are judged by the log lines
 * the plug-in bindings write, because those bindings never pay or call back; coins from a purchase
 * arrive only when Money_EndBuy is called directly.
 */
using System;
using UnityEngine;
using Xunit;

// Outside a run: launch, menus, gun shop, character, coin store, prompts, sound, quit
public class MenuTests : GameTest
{
	[Fact]
	public void LaunchLoadsTheSavedPlayerAndShowsTheMainMenu()
	{
		// The first frame loads these prefs: coins, best distance, character 1 and gun 2, which
		// must show in that character's own gun set.
		PlayerPrefs.SetInt("TotalHambers", 1234);
		PlayerPrefs.SetInt("HighestScore_maxdistance", 4500);
		PlayerPrefs.SetInt("Daoju_playerinfo", 1);
		PlayerPrefs.SetInt("Gun_iCurID", 2);
		Launch();
		Assert.Equal(PlayerControls.UI_STATE_MAINMENU, player.UI_curState);
		Assert.True(player.ui_mainmenu.activeSelf);
		Assert.False(player.ui_game.activeSelf);
		Assert.Equal(1234, player.TotalHambers);
		Assert.Equal("Distance:4500m", player.UI_HighestScore_label3.text);
		Assert.Equal(1, player.player_id);
		Assert.True(player.player_gameobjs[1].activeSelf);
		Assert.True(player.Gun_normalPrefabs2[2].activeSelf);
		Assert.False(player.Gun_normalPrefabs2[0].activeSelf);
		// Sign-in is only logged, so the log line proves the launch asked for it.
		Assert.Contains("not signed in", log.ToString());

		// Clearing isLoadLevelHambers before the first frame makes that frame reset the character
		// and gun to 0, set isshowhelp2 and grant 500000 coins in place of the 1234 loaded above.
		player = Scene.Build();
		player.isLoadLevelHambers = false;
		Host.Frame();
		Assert.Equal(0, PlayerPrefs.GetInt("Daoju_playerinfo"));
		Assert.Equal(0, PlayerPrefs.GetInt("Gun_iCurID"));
		Assert.Equal(1, PlayerPrefs.GetInt("isshowhelp2"));
		Assert.Equal(500000, player.TotalHambers);
	}

	[Fact]
	public void MenusMoveThroughTheCityAndBackThroughTheStack()
	{
		Launch();
		Send("UI_CITYANI_MainMenu2Play");
		Assert.Equal(PlayerControls.UI_STATE_CITYANI, player.UI_curState);
		// The city camera's clip must finish and reach the play state within 16 frames.
		Until(() => player.UI_curState == PlayerControls.UI_STATE_PLAY, 16);
		Assert.Equal("city_1_play", player.UICity_cityCamera.animation.lastPlayed);
		Assert.True(player.ui_play.activeSelf);
		Assert.False(player.ui_mainmenu.activeSelf);
		Send("UI_CITYANI_Play2MainMenu");
		Until(() => player.UI_curState == PlayerControls.UI_STATE_MAINMENU, 16);
		Assert.True(player.ui_mainmenu.activeSelf);

		// gotoBack returns to the screen opened before, so each pair here lands back on the main
		// menu.
		Send("gotoHelp", false);
		Assert.True(player.ui_help.activeSelf);
		Send("gotoBack");
		Assert.Equal(PlayerControls.UI_STATE_MAINMENU, player.UI_curState);
		Send("gotoHighScore", false);
		Assert.True(player.ui_highscore.activeSelf);
		Send("gotoBack");
		Assert.False(player.ui_highscore.activeSelf);
		Send("gotoStoreHamber", false);
		Assert.True(player.ui_store_hamber.activeSelf);
		Assert.True(player.ui_score_hamber_scorllview.activeSelf);
		// A screen opened over the coin store pops back to the store, and only a second gotoBack
		// reaches the main menu.
		Send("gotoViewGun", false);
		Send("gotoBack");
		Assert.Equal(PlayerControls.UI_STATE_STORE_HAMBER, player.UI_curState);
		Send("gotoBack");
		Assert.True(player.ui_mainmenu.activeSelf);
		Assert.False(player.ui_store_hamber.activeSelf);
	}

	[Fact]
	public void TheGunShopSellsUpgradesAndEquips()
	{
		PlayerPrefs.SetInt("TotalHambers", 12000);
		PlayerPrefs.SetInt("HighestScore_maxdistance", 4500);
		Launch();
		Send("gotoPlay", false);
		// Gun 2 costs 10000, so 12000 leaves 2000 and the gun is saved as collected; its first
		// stat-1 upgrade then shows 350.
		Send("UI_Play_selectGunClick", 2);
		Assert.True(player.UI_Play_viewgun.activeSelf);
		Send("UI_Play_buyGunClick");
		Assert.Equal(2000, player.TotalHambers);
		Assert.Equal(1, PlayerPrefs.GetInt("Gun_collect2"));
		Assert.True(player.UI_Play_GunPanel_button1.activeSelf);
		Assert.Equal("350", player.UI_Play_GunPanel_lable1.text);

		// That upgrade costs 350, so 2000 - 350 = 1650, and the next price triples to 1050.
		Send("UI_Play_updateGunClick", 1);
		Assert.Equal(1650, player.TotalHambers);
		Assert.Equal("1050", player.UI_Play_GunPanel_lable1.text);
		Assert.Equal("3_play_3", player.UI_Play_GunPanel_line1[1].spriteName);
		// Gun 1 costs more than the 1650 left, so the buy is refused, nothing is spent and the
		// prompt offers more coins.
		Send("UI_Play_selectGunClick", 1);
		Send("UI_Play_buyGunClick");
		Assert.Equal(1650, player.TotalHambers);
		Assert.Equal("Get more coins?", player.UI_Prompt_title.text);

		Send("UI_Play_selectGunClick", 2);
		// Carrying gun 2 saves it as the current gun and moves and restyles its button; a new game
		// then puts gun 2 in hand.
		Send("UI_Play_carryGunClick");
		Assert.Equal(2, PlayerPrefs.GetInt("Gun_iCurID"));
		Assert.Equal(-49, player.UI_Play_gunbuttons[2].transform.localPosition.x);
		Assert.Equal("4_gun_3_2", player.UI_Play_gunbuttons[2].GetComponent<UISprite>().spriteName);
		Send("gotoNewGame", false);
		Assert.True(player.Gun_normalPrefabs[2].activeSelf);
	}

	[Fact]
	public void SelectPlayerSwitchesTheModelAndTheGunSet()
	{
		Launch();
		// Kept so the check below can prove character 0's own array comes back, not a copy.
		GameObject[] first = player.Gun_normalPrefabs;
		// Selecting a character swaps Gun_normalPrefabs and Gun_QiangHuo to that character's
		// arrays and hides the other models.
		Send("SelectPlayer", 2);
		Assert.True(player.player_gameobjs[2].activeSelf);
		Assert.False(player.player_gameobjs[0].activeSelf);
		Assert.Same(player.Gun_normalPrefabs3, player.Gun_normalPrefabs);
		Assert.Same(player.Gun_QiangHuo3, player.Gun_QiangHuo);
		Send("SelectPlayer", 0);
		Assert.Same(first, player.Gun_normalPrefabs);
		Assert.False(player.player_gameobjs[2].activeSelf);

		Send("SelectPlayer", 1);
		NewGame();
		// The chosen character is saved by the time the run is paused, and the next launch
		// restores both its model and its gun set.
		Send("gotoPause", false);
		Assert.Equal(1, PlayerPrefs.GetInt("Daoju_playerinfo"));
		Launch();
		Assert.True(player.player_gameobjs[1].activeSelf);
		Assert.Same(player.Gun_normalPrefabs2, player.Gun_normalPrefabs);
	}

	[Fact]
	public void TheCoinStoreAsksTheStoreAndOnlyTheCallbackCredits()
	{
		PlayerPrefs.SetInt("TotalHambers", 100);
		Launch();
		// Opening the store with the remove-ad item hidden lifts the first coin item by 120;
		// reopening must not lift it again.
		float y = player.UI_Money_1.transform.localPosition.y;
		Send("gotoStoreMoney", false);
		Assert.True(player.ui_store_money.activeSelf);
		Assert.False(player.UI_Money_removead.activeSelf);
		Assert.Equal(y + 120, player.UI_Money_1.transform.localPosition.y);
		// Buying item 2 only asks the store, which never answers, so 30 frames later the coins are
		// unchanged and the loading cover is gone.
		Send("Money_StartBuy", 2);
		Assert.Contains("purchase com.lorvelin.cityrun3d2.gold2 x1 asked, not paid", log.ToString());
		Frames(30);
		Assert.Equal(100, player.TotalHambers);
		Assert.False(player.UI_load.gameObject.activeSelf);

		// Only the store callback credits: an id it does not pay for leaves 100, and item 2 adds
		// 18000 for 18100, saved at once.
		player.Money_EndBuy("com.lorvelin.cityrun3d2.gold0");
		Assert.Equal(100, player.TotalHambers);
		player.Money_EndBuy("com.lorvelin.cityrun3d2.gold2");
		Assert.Equal(18100, player.TotalHambers);
		Assert.Equal(18100, PlayerPrefs.GetInt("TotalHambers"));

		// Sharing pays 2500 once (18100 + 2500 = 20600), hides its button and saves isHaveShared,
		// which the last launch below still honours.
		Send("share", true);
		Assert.Equal(20600, player.TotalHambers);
		Assert.False(player.UI_Money_sharebutton.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("isHaveShared"));
		Send("gotoBack");
		Send("gotoStoreMoney", false);
		Assert.Equal(y + 120, player.UI_Money_1.transform.localPosition.y);

		// Off iOS the coin store stays closed and the offer wall is shown instead; a buy goes to
		// Android billing and credits nothing.
		player.isiOS = false;
		Send("gotoBack");
		Send("gotoStoreMoney", false);
		Assert.Equal(PlayerControls.UI_STATE_MAINMENU, player.UI_curState);
		Assert.Contains("Tapjoy: offers shown", log.ToString());
		Send("Money_StartBuy", 1);
		Assert.Contains("IABAndroid: purchase com.lorvelin.cityrun3d2.gold1 asked, not paid", log.ToString());
		Assert.Equal(20600, player.TotalHambers);

		Launch();
		Send("gotoStoreMoney", false);
		Assert.False(player.UI_Money_sharebutton.activeSelf);
	}

	[Fact]
	public void TheRatePromptComesAfterADayYesOpensTheStorePageNoClosesIt()
	{
		Launch();
		Send("gotoPlay", false);
		// The first visit stores a time in rating_time; a second visit within the day shows no
		// prompt, so the cleared title stays empty.
		Assert.NotEqual("", PlayerPrefs.GetString("rating_time"));
		player.UI_Prompt_title.text = "";
		Send("gotoPlay", false);
		Assert.Equal("", player.UI_Prompt_title.text);

		// A time two days back is past the one-day wait, so the rate prompt opens; No closes it
		// without opening any page.
		PlayerPrefs.SetString("rating_time", DateTime.Now.AddDays(-2).ToString());
		Send("gotoPlay", false);
		Assert.StartsWith("Don't be stingy", player.UI_Prompt_title.text);
		Assert.True(player.UI_Prompt.activeSelf);
		Send("UI_Prompt_noClick");
		Assert.False(player.UI_Prompt.activeSelf);
		Assert.DoesNotContain("OpenURL", log.ToString());

		// Yes opens the store page and saves haveshow over the time.
		Send("ShowIsRate");
		Send("UI_Prompt_yesClick");
		Assert.False(player.UI_Prompt.activeSelf);
		Assert.Contains("Application.OpenURL https://itunes.apple.com/app/id635580611", log.ToString());
		Assert.Equal("haveshow", PlayerPrefs.GetString("rating_time"));

		// Yes acts on whichever prompt was shown last; after ShowIsGotoStore it opens the coin
		// store.
		Send("ShowIsGotoStore");
		Send("UI_Prompt_yesClick");
		Assert.Equal(PlayerControls.UI_STATE_STORE_MONEY, player.UI_curState);
	}

	[Fact]
	public void TheSoundButtonMutesEverySourceAndUnmutesThem()
	{
		Launch();
		AudioSource[] sources = { player.asMenuBG, player.asGameBG, player.asOpenBoxBG, player.asCiTieBG, player.asReloadBG, player.asZombieBG, player.asEatCoinBG, player.asSpeedUpBG };
		// Muting sets all eight volumes to 0 and saves soundon as 0; the next launch comes back
		// muted, and a second click restores volume 1.
		Send("UI_MainMenu_soundClick");
		Assert.All(sources, source => Assert.Equal(0, source.volume));
		Assert.Equal(0, PlayerPrefs.GetInt("soundon"));
		Launch();
		sources = new AudioSource[] { player.asMenuBG, player.asGameBG, player.asOpenBoxBG, player.asCiTieBG, player.asReloadBG, player.asZombieBG, player.asEatCoinBG, player.asSpeedUpBG };
		Assert.All(sources, source => Assert.Equal(0, source.volume));
		Send("UI_MainMenu_soundClick");
		Assert.All(sources, source => Assert.Equal(1, source.volume));
	}

	[Fact]
	public void QuitStopsBillingAndTheNextDayFallsInWakingHours()
	{
		Launch();
		Send("OnApplicationQuit");
		Assert.Contains("IABAndroid: billing stopped", log.ToString());
		// For one to three days ahead, the time must fall between 9 and 23 o'clock and be later
		// than now plus that many days less one.
		for (int days = 1; days <= 3; days++)
		{
			DateTime time = PlayerControls.getNextXDayTime(days);
			Assert.InRange(time.Hour, 9, 23);
			Assert.True(time > DateTime.Now.AddDays(days - 1));
		}
	}
}

/*
 * Checks the number tables behind the game's rules by making the same calls as the menus and a
 * run. It covers box draws against the prize table, the best distance each gun needs before it can
 * be bought, rebirth prices, and upgrade costs and caps per gun stat. Each cost is read back from
 * the coin total after a send.
 */
using UnityEngine;
using Xunit;

// The tables the game's rules rest on: boxes, unlocks, rebirth prices, upgrade caps
public class RuleTests : GameTest
{
	[Fact]
	public void EveryBoxDrawsFromTheTableAndCreditsItsPrize()
	{
		// The test reads positive entries as coins, -8 as a card of the first kind and -9 as one
		// of the second.
		int[] prizes = { 10000, 4000, 2000, 1000, 500, 400, 300, 250, -8, -9, 140, 80, 45, 15, 1 };
		Launch();
		int coins = 0, cards1 = 0, cards2 = 0;
		// BoxCheck(3000) returns each drawn index; the coins must add up in GameHambers, and the
		// cards in the two card counts, the second read from prefs.
		foreach (int index in player.BoxCheck(3000))
		{
			Assert.InRange(index, 0, prizes.Length - 1);
			if (prizes[index] == -8) cards1++;
			else if (prizes[index] == -9) cards2++;
			else coins += prizes[index];
		}
		Assert.Equal(coins, player.GameHambers);
		Assert.Equal(cards1, player.Daoju_startspeed1);
		Assert.Equal(cards2, PlayerPrefs.GetInt("Daoju_startspeed2"));
		// The first card kind must come up 200 to 400 times in 3000 draws, and zero boxes draw
		// nothing.
		Assert.InRange(cards1, 200, 400);
		Assert.Empty(player.BoxCheck(0));
	}

	[Fact]
	public void GunsUnlockAtTheirDistanceThenSellForCoins()
	{
		string[] locked = { "", "3000", "[ff0000]4000m", "[ff0000]5000m", "[ff0000]7000m", "[ff0000]8000m" };
		// A best of 3999 is one short of gun 2's 4000: gun 1 shows its price, 3000, later guns
		// show their distance in red, and buying gun 2 spends nothing and shows the no-buy sprite.
		PlayerPrefs.SetInt("HighestScore_maxdistance", 3999);
		PlayerPrefs.SetInt("TotalHambers", 1000000);
		Launch();
		Send("gotoPlay", false);
		for (int gun = 0; gun < 6; gun++) Assert.Equal(locked[gun], player.UI_Play_gunlabels[gun].text);
		Assert.True(player.UI_Play_guncoins[1].gameObject.activeSelf);
		Assert.False(player.UI_Play_guncoins[2].gameObject.activeSelf);
		Send("UI_Play_selectGunClick", 2);
		Send("UI_Play_buyGunClick");
		Assert.Equal(1000000, player.TotalHambers);
		Assert.Equal("button_nobuy", player.UI_Play_buygun.GetComponent<UISprite>().spriteName);

		// With a best of 8000, gun 5 shows 100000; buying it leaves 900000 and clears its label.
		PlayerPrefs.SetInt("HighestScore_maxdistance", 8000);
		Launch();
		Send("gotoPlay", false);
		Assert.Equal("100000", player.UI_Play_gunlabels[5].text);
		Send("UI_Play_selectGunClick", 5);
		Assert.Equal("button_buy", player.UI_Play_buygun.GetComponent<UISprite>().spriteName);
		Send("UI_Play_buyGunClick");
		Assert.Equal(900000, player.TotalHambers);
		Assert.Equal("", player.UI_Play_gunlabels[5].text);
	}

	[Fact]
	public void RebirthPricesStepUpAndStayAtTheLast()
	{
		PlayerPrefs.SetInt("TotalHambers", 6400000);
		Launch();
		// Each rebirth charges the next price, ten times the last, up to 3000000, which then
		// repeats; six charges take 6333300 from 6400000.
		int[] prices = { 300, 3000, 30000, 300000, 3000000, 3000000 };
		int coins = 6400000;
		foreach (int price in prices)
		{
			Send("ReBirth");
			coins -= price;
			Assert.Equal(coins, player.TotalHambers);
		}
		Assert.Equal(4, player.rebirth_times);

		// 299 is one short of the first price, so the rebirth is refused.
		PlayerPrefs.SetInt("TotalHambers", 299);
		Launch();
		Send("ReBirth");
		Assert.Equal(299, player.TotalHambers);
		Assert.Equal(0, player.rebirth_times);
	}

	[Fact]
	public void EachGunStatUpgradesAtItsPriceUpToItsLastLevel()
	{
		PlayerPrefs.SetInt("TotalHambers", 100000);
		Launch();
		Send("gotoPlay", false);
		Send("UI_Play_selectGunClick", 1);
		// Gun 1 costs 3000, leaving 97000 for the upgrades.
		Send("UI_Play_buyGunClick");
		int coins = 97000;
		// Upgrade prices per stat, each step three times the last; stat 2 has three levels and the
		// others have two.
		int[][] prices = {
			new int[] { 250, 750 },
			new int[] { 350, 1050, 3150 },
			new int[] { 200, 600 },
			new int[] { 180, 540 }
		};
		UISprite[][] lines = { player.UI_Play_GunPanel_line1, player.UI_Play_GunPanel_line2, player.UI_Play_GunPanel_line3, player.UI_Play_GunPanel_line4 };
		for (int stat = 0; stat < 4; stat++)
		{
			foreach (int price in prices[stat])
			{
				Send("UI_Play_updateGunClick", stat + 1);
				coins -= price;
				Assert.Equal(coins, player.TotalHambers);
			}
			// A click past the last level charges nothing, and the bar at that level and the one
			// after it show two different sprites.
			Send("UI_Play_updateGunClick", stat + 1);
			Assert.Equal(coins, player.TotalHambers);
			Assert.Equal("3_play_3", lines[stat][prices[stat].Length].spriteName);
			Assert.Equal("3_play_5", lines[stat][prices[stat].Length + 1].spriteName);
		}
		// With every stat capped, the upgrade button hides and the price label is empty.
		Assert.False(player.UI_Play_GunPanel_button1.activeSelf);
		Assert.Equal("", player.UI_Play_GunPanel_lable2.text);
		Assert.Equal(2, PlayerPrefs.GetInt("Gun_Level2_1"));
	}
}

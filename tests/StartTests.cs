using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void NewGameStartsLoadedWithTheUiSwitchedToLoaded()
	{
		using (var g = new GameRun())
		{
			Assert.True(player.isLoaded);
			Assert.True(ui.ins.myAnim.GetBool("loaded"));
			Assert.Equal("v1.0.0", GameRun.Get<ui_version>().text_version.text);
			g.Wait(2f);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void MoneyAndLevelsSavedComeBackAfterARestart()
	{
		using (var g = new GameRun())
		{
			player.ins.currency.gold.Add(1234);
			player.ins.character.lv = 3;
			g.Wait(3f); // the play clock runs with the frames
			player.ins.Save();
			g.Start();
			Assert.True(player.ins.time.passed >= 3d);
			Assert.Equal(1234d, (double)player.ins.currency.gold.num);
			Assert.Equal(3, (int)player.ins.character.lv);
		}
	}

	[Fact]
	public void ASavedTimeAheadOfTheClockGrowsByThePlayTimeOnly()
	{
		using (var g = new GameRun())
		{
			PlayerPrefs.SetString(player.SAVE_KEY, "{\"version\":1.301,\"time\":{\"saved\":1e12},\"quest\":{\"doing\":{},\"done\":[]}}");
			g.Start();
			player.ins.Save();
			double first = player.ins.time.saved;
			g.Wait(2f);
			player.ins.Save();
			Assert.Equal(first + 2, (double)player.ins.time.saved, 1);
		}
	}

	[Fact]
	public void AnOlderSaveIsMigratedByTheRefinerOnLoad()
	{
		using (var g = new GameRun())
		{
			// Before 1: the ship is back at its start, at no place.
			PlayerPrefs.SetString(player.SAVE_KEY, "{\"version\":0.9,\"ship\":{\"place\":\"place_harbor_000\"},\"quest\":{\"doing\":{},\"done\":[]}}");
			g.Start();
			Assert.True(player.isLoaded);
			Assert.Null(player.ins.ship.place_now);
			// 1.15: a rewarded starter becomes a bought starter pack, compensated by a gem and a diamond mail.
			PlayerPrefs.SetString(player.SAVE_KEY, "{\"version\":1.15,\"setting\":{\"starter_rewarded\":true},\"quest\":{\"doing\":{},\"done\":[]}}");
			g.Start();
			Assert.True(player.isLoaded);
			Assert.Equal("starter_000", player.ins.json["iap"]["purchased"][0]["item_code"].Value);
			Assert.Equal(new[] { "cur_gem", "cur_diamond" }, player.ins.mail.list.Select(m => m.reward.currency.name));
			g.Restart(); // starter_000 is no longer sold: its record stays after a save
			var record = player.ins.json["iap"]["purchased"][0];
			Assert.Equal("starter_000", record["item_code"].Value);
			Assert.True(record["rewarded"].AsBool);
		}
	}
}

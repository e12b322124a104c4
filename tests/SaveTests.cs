/*
 * Checks that progress survives the save paths that run without an explicit Save call: the
 * periodic save during a long run of frames, and quitting through the host's end of input or the
 * back key. Each test changes state, triggers one path, then starts again on the same PlayerPrefs
 * folder and checks that the values came back.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// The save's own paths: the periodic GC and quitting the app.
public class SaveTests
{
	[Fact]
	public void TheGcSavesEvery900SecondsAndWritesNoProfiles()
	{
		using (var g = new GameRun())
		{
			player.ins.currency.gold.Add(1234);
			// 905 seconds is just past one 900-second period, so a periodic save falls inside the
			// run.
			EngineLoop.Run(905f, 1f); // frames of a second each
			g.Start(); // neither paused nor quit: only what the GC saved comes back
			Assert.Equal(1234d, (double)player.ins.currency.gold.num);
			Assert.Empty(Directory.GetFiles(g.Prefs, "*GC.txt"));
		}
	}

	[Fact]
	public void TheHostsEndOfInputClosesTheAppAndTheGameSaves()
	{
		string prefs = GameRun.NewPrefs();
		// Runs the built Host.dll as its own process, with stdin and stdout redirected so the test
		// can script it and read it.
		var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(System.AppContext.BaseDirectory, "Host.dll") + "\"") { RedirectStandardInput = true, RedirectStandardOutput = true };
		// The host saves into this test's prefs folder, so the later GameRun loads what it wrote.
		start.Environment["PERSISTENT_DATA_PATH"] = prefs;
		using (var host = Process.Start(start))
		{
			// One handler call per line: open page 1, use skill_fish's mana button, then drink a
			// potion, agreeing to each warning.
			host.StandardInput.Write("ui_global_tab.Open_Page 1\nui_bottom_page_skill_element@skill_fish.Click_mana\nui_warning.Agree\nui_bottom_page_skill.Click_PotionUse\nui_warning.Agree\n");
			host.StandardInput.Close();
			Assert.Contains("cur_potion/text_currency: 2", host.StandardOutput.ReadToEnd());
			host.WaitForExit();
		}
		using (var g = new GameRun(prefs))
			Assert.Equal(2d, (double)player.ins.currency.potion.num); // only the end of input saved the potion drunk
	}

	[Fact]
	public void QuittingByTheBackKeySavesTheProgressAndTheChatBanList()
	{
		using (var g = new GameRun())
		{
			player.ins.currency.gold.Add(5);
			// Kept only in memory until a save, so it reappears only if quitting saved it.
			addon.ins.sendbird.list_ban.Add(new addon_sendbird_ban("user_2", "Bob"));
			g.BackKey();
			Assert.Equal(stringFormat.get_language("warning_closeApp"), GameRun.Warning);
			g.Do(ui.ins.warning.Agree);
			Assert.True(Application.isQuitting);
			// Start rather than Restart, so no pause-save runs and only the quit's save can bring
			// these back.
			g.Start();
			Assert.Equal(5d, (double)player.ins.currency.gold.num);
			Assert.Equal("Bob", addon.ins.sendbird.list_ban.Single().nickname);
		}
	}
}

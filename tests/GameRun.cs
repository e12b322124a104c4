using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Starts the game as host/ does (a GameObject with Main, then frames), each run in its own PlayerPrefs folder.
public sealed class GameRun : IDisposable
{
	public readonly string Prefs;
	public readonly List<string> Log = new List<string>();

	public GameRun(string prefs = null)
	{
		Prefs = prefs ?? NewPrefs();
		Start();
	}

	/// Starts (again) from the first scene; the PlayerPrefs folder stays.
	public void Start()
	{
		EngineLoop.Reset();
		foreach (var f in typeof(Refresher).GetFields(BindingFlags.Public | BindingFlags.Static)) f.SetValue(null, new UnityEvent());
		Application.persistentDataPath = Prefs;
		UnityEngine.Random.InitState(1); // the same draws on every run
		new GameObject("Main").AddComponent<Main>();
		Wait(1f);
	}

	/// The app goes to the background (and saves), then starts again.
	public void Restart() { EngineLoop.Pause(true); Start(); }

	/// A start with a setting of the environment (read as the game starts), as `SETTING=value dotnet run --project host`.
	public static GameRun With(string setting, string value, string prefs = null)
	{
		Environment.SetEnvironmentVariable(setting, value);
		try { return new GameRun(prefs); } finally { Environment.SetEnvironmentVariable(setting, null); }
	}

	public static string NewPrefs() { return Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N")); }

	public void Wait(float seconds) { EngineLoop.Run(seconds); Log.AddRange(Debug.TakeLog()); }

	/// The component of that type (on the object of that name), active ones first, as a typed line of host/ finds it.
	public static T Get<T>(string name = null) where T : Component
	{
		return Resources.FindObjectsOfTypeAll<T>().Where(c => name == null || c.gameObject.name == name)
			.OrderBy(c => c.gameObject.activeInHierarchy ? 0 : 1).First();
	}

	public static string Alert { get { return ui.ins.alert.text_alert.text; } set { ui.ins.alert.text_alert.text = value; } }
	public static string Warning { get { return ui.ins.warning.text_info.text; } }
	public static data_place_element Place(string n) { return data.ins.place.dic[n]; }
	public static void Ranks(int n) { for (int i = 0; i < n; i++) player.ins.character.Rank_Up(); }
	/// Levels of a mastery, each paid with the mastery points it asks.
	public static void Learn(string mastery, int levels)
	{
		for (int i = 0; i < levels; i++)
		{
			player.ins.currency.mastery.Add(10);
			player.ins.mastery.Add(data.ins.mastery.dic[mastery]);
		}
	}
	/// A file of the game's server stand-in (RALVAREN_DATA, by default <prefs>/ralvaren).
	public static void Server(string prefs, string file, string json)
	{
		Directory.CreateDirectory(Path.Combine(prefs, "ralvaren"));
		File.WriteAllText(Path.Combine(prefs, "ralvaren", file), json);
	}

	/// Sails the ship to the place and waits until it is there.
	public void SailTo(string place)
	{
		player.ins.ship.Set_Place(Place(place));
		for (int i = 0; i < 600 && player.ins.ship.place_now == null; i++) Wait(0.1f);
		Assert.Equal(place, player.ins.ship.place_now.name);
	}

	/// The back key, down for one frame, then a few frames.
	public void BackKey() { Input.keysDown.Add(KeyCode.Escape); Wait(0.1f); }

	/// A handler call as a button would make it, then a few frames.
	public void Do(Action handler, float seconds = 0.1f) { handler(); Wait(seconds); }

	public IEnumerable<string> Errors { get { return Log.Where(l => l.StartsWith("[error]") || l.StartsWith("[exception]")); } }

	public void Dispose()
	{
		EngineLoop.Reset();
		try { Directory.Delete(Prefs, true); } catch (IOException) { }
	}
}

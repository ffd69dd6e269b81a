using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a fresh engine and an empty data folder.
public abstract class GameTest
{
	protected GameTest()
	{
		Engine.DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Engine.Reset();
	}

	protected static MainController Race(params string[] prefs)
	{
		foreach (string pref in new[] { "PlayerCount=4", "VEHICLE=TRACTOR", "LapCount=2", "P1Name=Ann", "Tracklist=Kiemola,Boxi", "TrackCount=2", "Difficulty=2", "Language=ENG" }.Concat(prefs))
			Host.SetPref(pref.Split('=')[0], pref.Split('=')[1]);
		Scenes.Register();
		Engine.Load(PlayerPrefsX.GetStringArray("Tracklist")[0]);
		return GameObject.Find("MainController").GetComponent<MainController>();
	}

	protected static void Click(string name)
	{
		Assert.True(Host.Apply("click=" + name), name + " is not reachable");
	}

	protected static GameObject Kart(int n) { return GameObject.Find("P" + n); }

}

using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a fresh engine and an empty data folder. The stand-in server on 127.0.0.1
// serves the score list and, through the proxy setting, the news feed at its fixed address.
public abstract class GameTest : IDisposable
{
	protected static readonly string Served = Directory.CreateTempSubdirectory("served").FullName;
	protected static readonly StandInServer Server;

	// Before any download of the run, so that the proxy setting is the one the client takes.
	static GameTest() { Server = Start(); }

	static StandInServer Start()
	{
		StandInServer server = new StandInServer(Served, 0);
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + server.Port) { BypassList = new[] { @"127\.0\.0\.1" } };
		Directory.CreateDirectory(Path.Combine(Served, "top10"));
		Directory.CreateDirectory(Path.Combine(Served, "feed"));
		File.WriteAllText(Path.Combine(Served, "top10", "Kiemola.txt"), "1. Ann 00:10:499\n2. Bob 00:11:020");
		return server;
	}

	protected GameTest()
	{
		Engine.DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Engine.Reset();
	}

	public void Dispose()
	{
		if (Directory.Exists(Engine.DataPath)) Directory.Delete(Engine.DataPath, true);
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

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Engine.Frame();
	}

}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

// The host's part: sets the prefs the missing main menu would set, loads the first scene, feeds
// the user's inputs at their game times and prints what the game shows when it changes.
//   dotnet run --project example -- <scene> [Key=Value ...] [[@time:]input ...] [--limit seconds]
// Inputs: key=Escape, click=<item>, press=<item>, set=<scrollbar or toggle>=<value|on|off>,
// send=<object>:<message>:<other object>. Without @time an input waits until it can be done.
public static class Host
{
	static readonly string[] IntPrefs = { "LapCount", "TrackCount", "Difficulty", "ConnectOK", "CollStatus", "SavedLapCount", "SeasonLoaded" };
	static readonly string[] FloatPrefs = { "Volume", "Transparency", "Sensitive" };
	static readonly Dictionary<string, string> shown = new Dictionary<string, string>();
	static bool mainMenuLoaded;

	public static int Main(string[] args)
	{
		float limit = 900f;
		Queue<string> inputs = new Queue<string>();
		for (int i = 1; i < args.Length; i++)
		{
			if (args[i] == "--limit") limit = float.Parse(args[++i], CultureInfo.InvariantCulture);
			else if (args[i].StartsWith("@") || args[i].Split('=')[0].ToLower() == args[i].Split('=')[0]) inputs.Enqueue(args[i]);
			else SetPref(args[i].Substring(0, args[i].IndexOf('=')), args[i].Substring(args[i].IndexOf('=') + 1));
		}
		Scenes.Register();
		Engine.SceneLoaded += name => { Print("scene " + name + " loaded; season points " + string.Join(" ", Enumerable.Range(1, 8).Select(n => PlayerPrefs.GetFloat("P" + n + "Points")))); mainMenuLoaded = name == "2DMainMenu"; shown.Clear(); };
		Engine.Load(args[0]);
		mainMenuLoaded = false;
		while (Time.time < limit && !mainMenuLoaded)
		{
			while (inputs.Count > 0 && Apply(inputs.Peek())) inputs.Dequeue();
			Engine.Frame();
			Show();
		}
		foreach (string file in Directory.GetFiles(Engine.DataPath, "*_laptimes11.xml").OrderBy(f => f))
		{
			PlayerPrefs.SetString("CurrentTrackName", Path.GetFileName(file).Replace("_laptimes11.xml", ""));
			foreach (BestTime t in Laptimes.LoadHOF().LapTime) Print(Path.GetFileName(file) + ": " + t.UserName + " on " + t.TrackName + " " + Format(t.Fastest));
		}
		return 0;
	}

	public static void SetPref(string key, string value)
	{
		if (key == "Tracklist") PlayerPrefsX.SetStringArray(key, value.Split(','));
		else if (IntPrefs.Contains(key)) PlayerPrefs.SetInt(key, int.Parse(value));
		else if (FloatPrefs.Contains(key) || key.EndsWith("Points")) PlayerPrefs.SetFloat(key, float.Parse(value, CultureInfo.InvariantCulture));
		else PlayerPrefs.SetString(key, value);
	}

	// Does one input if its time has come and it can be done now.
	public static bool Apply(string input)
	{
		if (input.StartsWith("@"))
		{
			if (Time.time < float.Parse(input.Substring(1, input.IndexOf(':') - 1), CultureInfo.InvariantCulture)) return false;
			input = input.Substring(input.IndexOf(':') + 1);
		}
		string verb = input.Substring(0, input.IndexOf('=')), arg = input.Substring(input.IndexOf('=') + 1);
		if (verb == "key") Engine.Press((KeyCode)Enum.Parse(typeof(KeyCode), arg));
		else if (verb == "click" || verb == "press")
		{
			GameObject g = GameObject.Find(arg);
			tk2dUIItem item = g == null ? null : g.GetComponent<tk2dUIItem>();
			if (item == null || !item.collider.enabled) return false;
			if (verb == "click") item.SimulateClick(); else item.IsPressed = true;
		}
		else if (verb == "set")
		{
			string[] part = arg.Split('=');
			GameObject g = GameObject.Find(part[0]);
			if (g == null) return false;
			if (g.GetComponent<tk2dUIToggleButton>() != null) g.GetComponent<tk2dUIToggleButton>().IsOn = part[1] == "on";
			else g.GetComponent<tk2dUIScrollbar>().Value = float.Parse(part[1], CultureInfo.InvariantCulture);
		}
		else if (verb == "send")
		{
			string[] part = arg.Split(':');
			GameObject target = GameObject.Find(part[0]), other = GameObject.Find(part[2]);
			if (target == null || other == null) return false;
			Engine.Send(target, part[1], new Collision(other));
		}
		Print("input " + input);
		return true;
	}

	public static void Print(string line)
	{
		Console.WriteLine("[" + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + "] " + line);
	}

	static void Report(string key, string value)
	{
		if (shown.TryGetValue(key, out string old) ? old == value : value == null) return;
		shown[key] = value;
		if (value != null) Print(key + ": " + value);
	}

	static string Format(float seconds)
	{
		return string.Format("{0:00}:{1:00}:{2:000}", (int)seconds / 60, (int)seconds % 60, (int)(seconds * 1000) % 1000);
	}

	// What the race scene shows: countdown, menus, result rows, standings and the time scale.
	static void Show()
	{
		GameObject main = GameObject.Find("MainController");
		if (main == null) return;
		MainController mc = main.GetComponent<MainController>();
		Report("countdown", mc.Counter.text);
		if (mc.Counter.text == "GO!!")
			foreach (GameObject kart in mc.Karts)
				Report(kart.name, kart.GetComponent<Timer>().PlayerName + ", " + Scenes.Vehicles.First(v => kart.transform.Find(v) != null) + " maxTorque " + kart.GetComponent<CarController>().maxTorque + " cautiousMaxDistance " + kart.GetComponent<CarAIControl>().cautiousMaxDistance);
		Report("time scale", Time.timeScale.ToString(CultureInfo.InvariantCulture));
		Report("end counter", mc.EndCounterObj.activeSelf ? mc.EndCounterText.text : null);
		foreach (string menu in new[] { "ExitMenu", "SettingsMenu", "NextRaceMenu", "ResultsMenu", "OnlineTop10Menu", "NotifyPopUp" })
			Report(menu, ((GameObject)typeof(MainController).GetField(menu).GetValue(mc)).activeSelf ? "open" : "closed");
		string[] rows = { "First", "Second", "Third", "Fourth", "Fifth", "Sixth", "Seventh", "Eight" };
		for (int i = 0; i < 8; i++)
		{
			if (((GameObject)typeof(MainController).GetField(rows[i] + "Object").GetValue(mc)).activeSelf)
				Report("result " + (i + 1), Text(mc, rows[i] + "Name") + " " + Text(mc, rows[i] + "Time") + " " + Text(mc, "Pos" + (i + 1) + "Total"));
			if (mc.ResultsMenu.activeSelf && Text(mc, rows[i] + "PosName") != "")
				Report("final standing " + (i + 1), Text(mc, rows[i] + "PosName") + " " + Text(mc, rows[i] + "Points"));
		}
	}

	static string Text(MainController mc, string field)
	{
		return ((tk2dTextMesh)typeof(MainController).GetField(field).GetValue(mc)).text;
	}
}

/*
 * Runs the game without a screen. The Key=Value arguments become PlayerPrefs and the named scene
 * is loaded. Each frame, the queued inputs are tried in order, Engine.Frame advances the game, and
 * Show prints whatever changed. Output goes through Report, which keeps the last value per key in
 * shown and stays silent while a value repeats, so the log holds only changes, each stamped by
 * Print with the game clock. The loop stops at the time limit or when a later load reaches
 * 2DMainMenu; then the saved lap-time tables in Engine.DataPath are read back and printed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

// The host's part: sets the prefs the missing main menu would set, loads the first scene, feeds
// the user's inputs at their times and prints what the game shows when it changes. Times are
// seconds of the game's clock since start, which runs on while the game is paused.
//   dotnet run --project example -- <scene> [Key=Value ...] [[@time:]input ...] [--limit seconds]
// Inputs: key=Escape, click=<item>, press=<item>, set=<object>.<field>=<number|on|off>,
// send=<object>:<message>:<other object or number>. Without @time an input waits until it can be
// done; with one, it is dropped if it cannot be done then. With http_proxy set to
// http://127.0.0.1:<port>, the stand-in server serves the folder named by --serve there.
public static class Host
{
	/// <summary>
	/// An argument whose text before its first '=' is one of these, or which starts with '@', is
	/// queued as an input; every other argument after the scene name is treated as a pref.
	/// </summary>
	static readonly string[] Verbs = { "key", "click", "press", "set", "send" };
	/// <summary>
	/// Prefs named here are stored with SetInt; names in FloatPrefs or ending in Points go through
	/// SetFloat, Tracklist becomes a string array and anything else a string.
	/// </summary>
	static readonly string[] IntPrefs = { "LapCount", "TrackCount", "Difficulty", "ConnectOK", "CollStatus", "SavedLapCount", "SeasonLoaded" };
	static readonly string[] FloatPrefs = { "Volume", "Transparency", "Sensitive" };
	/// <summary>
	/// Last value reported per key; emptied on every scene load so that the new scene's state is
	/// printed in full.
	/// </summary>
	static readonly Dictionary<string, string> shown = new Dictionary<string, string>();
	/// <summary>
	/// Set by Loaded when 2DMainMenu arrives; it ends the main loop.
	/// </summary>
	static bool mainMenuLoaded;

	public static int Main(string[] args)
	{
		// Run length in game-clock seconds when --limit is not given.
		float limit = 900f;
		string served = "served";
		Queue<string> inputs = new Queue<string>();
		// Starts at 1 because args[0] is the scene to load; --limit and --serve each consume the
		// argument that follows them.
		for (int i = 1; i < args.Length; i++)
		{
			if (args[i] == "--limit") limit = float.Parse(args[++i], CultureInfo.InvariantCulture);
			else if (args[i] == "--serve") served = args[++i];
			else if (args[i].StartsWith("@") || Verbs.Contains(args[i].Split('=')[0])) inputs.Enqueue(args[i]);
			else SetPref(args[i].Substring(0, args[i].IndexOf('=')), args[i].Substring(args[i].IndexOf('=') + 1));
		}
		Uri proxy = Environment.GetEnvironmentVariable("http_proxy") is string p && p != "" ? new Uri(p) : null;
		using StandInServer server = proxy != null && proxy.Host == "127.0.0.1" ? new StandInServer(served, proxy.Port) : null;
		// Must come after the argument loop, because Register reads the Tracklist pref to decide
		// which race scenes exist.
		Scenes.Register();
		// Subscribed before the first Load so that the starting scene is reported too.
		Engine.SceneLoaded += Loaded;
		Engine.Load(args[0]);
		// Cleared after the first load, so a flag raised while loading the starting scene cannot
		// end the loop before its first frame.
		mainMenuLoaded = false;
		// Game clock, not wall time, so the limit counts the same seconds as the @time inputs do.
		while (Time.realtimeSinceStartup < limit && !mainMenuLoaded)
		{
			while (inputs.Count > 0 && (Apply(inputs.Peek()) || Due(inputs.Peek()))) inputs.Dequeue();
			// The queue is strictly ordered: its head is removed when Apply does it or, failing
			// that, when Due finds its time passed. An untimed input that cannot be done yet stays
			// at the head and holds back everything behind it, so timed inputs queued after it run
			// late or are dropped.
			Engine.Frame();
			// Skipped on the frame that reached the main menu, since that frame ends the loop.
			if (!mainMenuLoaded) Show();
		}
		// Runs however the loop ended; files are taken in path order and a missing data folder
		// yields none.
		foreach (string file in Directory.Exists(Engine.DataPath) ? Directory.GetFiles(Engine.DataPath, "*_laptimes11.xml").OrderBy(f => f) : Enumerable.Empty<string>())
		{
			// The track name reaches LoadHOF, which takes no argument, through the
			// CurrentTrackName pref; Oval_laptimes11.xml, for example, sets it to Oval.
			PlayerPrefs.SetString("CurrentTrackName", Path.GetFileName(file).Replace("_laptimes11.xml", ""));
			foreach (BestTime t in Laptimes.LoadHOF().LapTime) Print(Path.GetFileName(file) + ": " + t.UserName + " on " + t.TrackName + " " + Format(t.Fastest));
		}
		// Returns 0 whether the run hit the time limit or reached the main menu.
		return 0;
	}

	/// <summary>
	/// Ints use int.Parse with the current culture, floats the invariant one. Examples:
	/// Tracklist=A,B stores {A, B}, LapCount=3 an int, P2Points=10.5 and SavedP2Points=10.5 floats,
	/// ControlLayout=Left a string.
	/// </summary>
	public static void SetPref(string key, string value)
	{
		if (key == "Tracklist") PlayerPrefsX.SetStringArray(key, value.Split(','));
		else if (IntPrefs.Contains(key)) PlayerPrefs.SetInt(key, int.Parse(value));
		else if (FloatPrefs.Contains(key) || key.EndsWith("Points")) PlayerPrefs.SetFloat(key, float.Parse(value, CultureInfo.InvariantCulture));
		else PlayerPrefs.SetString(key, value);
	}

	// A timed input whose time has come but which cannot be done is dropped.
	static bool Due(string input)
	{
		// The time is the text between '@' and the first ':', so @12.5:click=Yes counts from 12.5
		// s; an untimed input never returns true here and so keeps waiting.
		if (!input.StartsWith("@") || Time.realtimeSinceStartup < float.Parse(input.Substring(1, input.IndexOf(':') - 1), CultureInfo.InvariantCulture)) return false;
		Print("input " + input + " cannot be done");
		return true;
	}

	// Does one input if its time has come and it can be done now.
	public static bool Apply(string input)
	{
		// A timed input waits until the clock reaches its time; then its prefix is stripped and it
		// runs like an untimed one, later than its time if inputs ahead held it back.
		if (input.StartsWith("@"))
		{
			if (Time.realtimeSinceStartup < float.Parse(input.Substring(1, input.IndexOf(':') - 1), CultureInfo.InvariantCulture)) return false;
			input = input.Substring(input.IndexOf(':') + 1);
		}
		// Split at the first '=', so set=Obj.speed=2 gives verb set and argument Obj.speed=2.
		string verb = input.Substring(0, input.IndexOf('=')), arg = input.Substring(input.IndexOf('=') + 1);
		// A key press needs no target and always counts as done; an unknown key name makes
		// Enum.Parse throw.
		if (verb == "key") Engine.Press((KeyCode)Enum.Parse(typeof(KeyCode), arg));
		else if (verb == "click" || verb == "press")
		{
			// GameObject.Find sees only active objects, so an item under a closed menu is not
			// found and the input waits.
			GameObject g = GameObject.Find(arg);
			tk2dUIItem item = g == null ? null : g.GetComponent<tk2dUIItem>();
			// An item whose collider is switched off also makes the input wait.
			if (item == null || !item.collider.enabled) return false;
			// press only sets IsPressed; nothing here sets it back.
			if (verb == "click") item.SimulateClick(); else item.IsPressed = true;
		}
		else if (verb == "set")
		{
			// Object name ends at the first '.', field name runs to the next '=', value follows
			// the first '='. Example: P1.maxTorque=0 gives P1, maxTorque and 0.
			string[] part = { arg.Split('.')[0], arg.Substring(arg.IndexOf('.') + 1).Split('=')[0], arg.Substring(arg.IndexOf('=') + 1) };
			GameObject g = GameObject.Find(part[0]);
			// Only components on the object itself count, not those of its children; the first one
			// with a public field of that name is used.
			Component c = g == null ? null : g.GetComponentsInChildren<Component>().FirstOrDefault(x => x.gameObject == g && x.GetType().GetField(part[1]) != null);
			if (c == null) return false;
			System.Reflection.FieldInfo f = c.GetType().GetField(part[1]);
			// A bool field becomes true only for the text on and false for anything else; every
			// other field gets the value parsed as an invariant float.
			f.SetValue(c, f.FieldType == typeof(bool) ? (object)(part[2] == "on") : float.Parse(part[2], CultureInfo.InvariantCulture));
		}
		else if (verb == "send")
		{
			// Three parts: target object, message name, and either another object's name or a
			// number.
			string[] part = arg.Split(':');
			GameObject target = GameObject.Find(part[0]), other = GameObject.Find(part[2]);
			// A third part that parses as a number is sent as that float even if an object has
			// that name; otherwise a Collision with the named object is sent.
			bool number = float.TryParse(part[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float value);
			// Waits while the target, or the other object when no number was given, is absent.
			if (target == null || (other == null && !number)) return false;
			Engine.Send(target, part[1], number ? (object)value : new Collision(other));
		}
		// Logs the input without its @time prefix.
		Print("input " + input);
		return true;
	}

	public static void Print(string line)
	{
		// The stamp is the game clock with two decimals, for example [12.50].
		Console.WriteLine("[" + Time.realtimeSinceStartup.ToString("0.00", CultureInfo.InvariantCulture) + "] " + line);
	}

	static void Loaded(string name)
	{
		// Season points P1Points to P8Points in order; an unset pref prints as 0.
		Print("scene " + name + " loaded; season points " + string.Join(" ", Enumerable.Range(1, 8).Select(n => PlayerPrefs.GetFloat("P" + n + "Points"))));
		// The saved season is dumped only on reaching the main menu.
		if (name == "2DMainMenu")
			Print("saved: SeasonSaved " + PlayerPrefs.GetInt("SeasonSaved") + ", SeasonLoaded " + PlayerPrefs.GetInt("SeasonLoaded") + ", SavedThisTrack '" + PlayerPrefs.GetString("SavedThisTrack") + "', SavedNextTrack '" + PlayerPrefs.GetString("SavedNextTrack")
				+ "', SavedLapCount " + PlayerPrefs.GetInt("SavedLapCount") + ", SavedPlayerCount " + PlayerPrefs.GetString("SavedPlayerCount") + ", SavedPlayerName " + PlayerPrefs.GetString("SavedPlayerName") + ", SavedTrackCount " + PlayerPrefs.GetInt("SavedTrackCount")
				+ ", SavedDifficulty " + PlayerPrefs.GetInt("SavedDifficulty") + ", SavedVehicle " + PlayerPrefs.GetString("SavedVehicle") + ", SavedTrackList " + string.Join(",", PlayerPrefsX.GetStringArray("SavedTrackList"))
				+ ", SavedP1Points.." + string.Join(" ", Enumerable.Range(1, 8).Select(n => PlayerPrefs.GetFloat("SavedP" + n + "Points"))));
		mainMenuLoaded = name == "2DMainMenu";
		if (mainMenuLoaded) Print("init pref " + (PlayerPrefs.HasKey("init") ? "set" : "none"));
		// Infinite, so that the first ShowMainMenu frame cannot mistake the ticker's start
		// position for a jump back.
		tickerX = float.PositiveInfinity;
		// Forgets the old scene's values so that every value of the new one prints.
		shown.Clear();
	}

	static void Report(string key, string value, string more = "")
	{
		// A key not seen before stays silent for null. A null stored after a value prints nothing
		// but lets that value print again later. more is appended but not compared, so a change in
		// it alone prints nothing. Example: countdown 3, 3, 2, empty, GO!! prints 3, 2, GO!!.
		if (shown.TryGetValue(key, out string old) ? old == value : value == null) return;
		shown[key] = value;
		if (value != null) Print(key + ": " + value + more);
	}

	static string V(Vector3 v)
	{
		// Up to six decimals with trailing zeros dropped, in the invariant culture, for example
		// (1.5, 0, -2.25).
		return string.Format(CultureInfo.InvariantCulture, "({0:0.######}, {1:0.######}, {2:0.######})", v.x, v.y, v.z);
	}

	static string Format(float seconds)
	{
		// Minutes, seconds and milliseconds, each truncated: 83.4567 gives 01:23:456.
		return string.Format("{0:00}:{1:00}:{2:000}", (int)seconds / 60, (int)seconds % 60, (int)(seconds * 1000) % 1000);
	}

	// What the main menu shows: the news ticker, the slider label and the init pref.
	static void ShowMainMenu()
	{
		GameObject news = GameObject.Find("News");
		ScrollText ticker = news.GetComponent<ScrollText>();
		string text = news.GetComponent<tk2dTextMesh>().text;
		// Long text is cut to 40 characters plus its length, so the line stays short while a
		// change in length still shows.
		Report("news", "'" + (text.Length > 40 ? text.Substring(0, 40) + "...' (" + text.Length + " characters)" : text + "'") + ", scrolls from x " + ticker.startPos.x + " to x " + ticker.endPos.x);
		Report("news shown", news.GetComponent<MeshRenderer>().enabled.ToString());
		// A move right by more than one unit between frames means the ticker has wrapped to its
		// start.
		if (news.transform.position.x > tickerX + 1) Print("news back at x " + news.transform.position.x);
		tickerX = news.transform.position.x;
		Report("slider label", GameObject.Find("SliderLabel").GetComponent<UnityEngine.UI.Text>().text);
		float x = GameObject.Find("SliderValueText").transform.localPosition.x;
		// Reported once x has moved less than 0.0002 since the last frame; while it moves the
		// value is null, so a later settle prints again even at the same x.
		Report("slider value settled at x", Math.Abs(x - sliderX) < 0.0002f ? x.ToString("0.00", CultureInfo.InvariantCulture) : null);
		sliderX = x;
		Report("init pref", PlayerPrefs.HasKey("init") ? "set" : "none");
	}

	/// <summary>
	/// Positions from the previous frame, for the ticker and the slider value text.
	/// </summary>
	static float tickerX, sliderX;

	// What the hall of fame shows: each card with times, the scroll length and the drop-down.
	static void ShowHallOfFame()
	{
		HallFame hall = GameObject.Find("HallFame").GetComponent<HallFame>();
		// The cards are the content container's children.
		foreach (Transform card in hall.ScrollableArea.contentContainer.transform)
		{
			// Rows 1 to 10 as name and time, trimmed, with empty rows left out; a card with no
			// rows is not reported.
			string rows = string.Join(", ", Enumerable.Range(1, 10).Select(k => (card.Find("Pos" + k + "NameLabel").GetComponent<tk2dTextMesh>().text + " " + card.Find("Pos" + k + "TimeLabel").GetComponent<tk2dTextMesh>().text).Trim()).Where(r => r != ""));
			if (rows != "") Report("card " + card.GetComponentsInChildren<tk2dTextMesh>()[0].text, "sprite " + card.Find("TrackPic").GetComponent<tk2dSlicedSprite>().spriteName + " at x " + card.localPosition.x + ": " + rows);
		}
		// Counts every card, with or without rows.
		Report("cards", hall.ScrollableArea.contentContainer.transform.Cast<Transform>().Count() + ", scroll length " + hall.ScrollableArea.ContentLength);
		HallFameTracks tracks = GameObject.Find("HallFameTracks").GetComponent<HallFameTracks>();
		// The eight button labels are read by field name, ItemButton01TextOff to
		// ItemButton08TextOff.
		Report("drop-down", "main " + tracks.ItemMainText.text + ", current '" + tracks.CurrentTrack + "', list " + (tracks.ItemList.activeSelf ? "open" : "closed") + ", toggle " + (tracks.ItemListButton.GetComponent<tk2dUIToggleButton>().IsOn ? "on" : "off")
			+ ", CurrentTrackName " + PlayerPrefs.GetString("CurrentTrackName") + ", buttons " + string.Join(" ", Enumerable.Range(1, 8).Select(i => ((tk2dTextMesh)typeof(HallFameTracks).GetField("ItemButton0" + i + "TextOff").GetValue(tracks)).text)));
	}

	// What the race scene shows: countdown, menus, result rows, standings and the time scale.
	static void Show()
	{
		// The scene views come first; the race view below needs MainController and returns when it
		// is absent.
		if (Application.loadedLevelName == "2DMainMenu") ShowMainMenu();
		if (Application.loadedLevelName == "HallOfFame") ShowHallOfFame();
		GameObject main = GameObject.Find("MainController");
		if (main == null) return;
		MainController mc = main.GetComponent<MainController>();
		// An empty counter reports null, so each count prints once and a repeat after clearing
		// prints again.
		Report("countdown", mc.Counter.text == "" ? null : mc.Counter.text);
		// Kart details are reported while the counter reads GO!!; each kart prints once unless its
		// values change.
		if (mc.Counter.text == "GO!!")
			foreach (GameObject kart in mc.Karts)
				Report(kart.name, kart.GetComponent<Timer>().PlayerName + ", " + Scenes.Vehicles.First(v => kart.transform.Find(v) != null) + " maxTorque " + kart.GetComponent<CarController>().maxTorque + " cautiousMaxDistance " + kart.GetComponent<CarAIControl>().cautiousMaxDistance);
		Report("time scale", Time.timeScale.ToString(CultureInfo.InvariantCulture));
		Report("end counter", mc.EndCounterObj.activeSelf ? mc.EndCounterText.text : null);
		HUD hud = GameObject.Find("HUD").GetComponent<HUD>();
		// Menus are read by MainController field name; the HUD lap time rides along as more, so it
		// prints only when a menu opens or closes.
		foreach (string menu in new[] { "ExitMenu", "SettingsMenu", "NextRaceMenu", "ResultsMenu", "OnlineTop10Menu", "NotifyPopUp" })
			Report(menu, ((GameObject)typeof(MainController).GetField(menu).GetValue(mc)).activeSelf ? "open" : "closed", ", HUD lap time " + hud.P1LapTimeText.text);
		GameObject p1 = GameObject.Find("P1");
		if (p1 != null)
		{
			WaypointProgressTracker tracker = p1.GetComponent<WaypointProgressTracker>();
			// Only visibility is compared; position, rotation, velocity and progress print
			// alongside it when it changes.
			Report("P1 body", p1.transform.Find("bodyP1_paint").GetComponent<MeshRenderer>().enabled ? "shown" : "hidden", ", layer " + p1.layer + "; at " + p1.transform.position + " facing " + p1.transform.rotation
				+ ", velocity " + p1.GetComponent<Rigidbody>().velocity + ", progress " + tracker.progressDistance.ToString("0.###", CultureInfo.InvariantCulture) + " (point " + tracker.progressPoint.position + ", target " + tracker.target.position + ")");
			Report("P1 layer", p1.layer.ToString());
		}
		// Ghost cars are found among the untagged objects.
		JGhostCar[] ghosts = GameObject.FindGameObjectsWithTag("Untagged").Select(g => g.GetComponent<JGhostCar>()).Where(g => g != null).ToArray();
		Report("ghosts on the track", ghosts.Length.ToString());
		// Samples every 250th replayed point, when playbackPos is 1, 251, 501 and so on. The
		// ghost's pose is printed next to P1's recorded point at the same index, playbackPos - 1.
		foreach (JGhostCar ghost in ghosts)
			if (ghost.playbackPos % 250 == 1)
				Report("ghost", "replayed point " + (ghost.playbackPos - 1) + " of " + ghost.endPos + " at " + ghost.transform.position + " " + ghost.transform.rotation + ", P1 recorded " + ghost.playback.GetHistory(ghost.playbackPos - 1).pos + " " + ghost.playback.GetHistory(ghost.playbackPos - 1).rot);
		// Newlines become ' | ' to keep the list on one line.
		Report("online top 10", mc.OnlineTop10Menu.activeSelf ? GameObject.Find("MAIN").GetComponent<HSController>().Top10List.text.Replace("\n", " | ") : null);
		// With its collider off the button is reported as greyed, with its text colour.
		Report("online top 10 button", mc.OnlineTop10Button.collider.enabled ? "enabled" : "greyed " + mc.OnlineTop10Text.color);
		Report("notice", mc.NotifyPopUp.activeSelf ? mc.NotifyText.text : null, "; prefs ControlLayout " + PlayerPrefs.GetString("ControlLayout") + ", SteeringType " + PlayerPrefs.GetString("SteeringType") + ", ScreenView " + PlayerPrefs.GetString("ScreenView")
			+ ", ButtonSize " + PlayerPrefs.GetString("ButtonSize") + ", Volume " + PlayerPrefs.GetFloat("Volume") + ", Sensitive " + PlayerPrefs.GetFloat("Sensitive") + ", Transparency " + PlayerPrefs.GetFloat("Transparency"));
		Controls controls = GameObject.Find("Controls").GetComponent<Controls>();
		// Settings values are read only while the settings menu is open.
		if (mc.SettingsMenu.activeSelf)
		{
			GameObject camera = GameObject.Find("PlayerCamera");
			Report("labels", string.Join(" | ", new[] { mc.Volume_Text, mc.SteerAngle_Text, mc.ControlTrans_Text, mc.Screen_Text, mc.ControlSize_Text, mc.ControlLayout_Text }.Concat(mc.Save_Texts).Concat(mc.SettingsExit_Texts).Concat(mc.SettingsResume_Texts).Select(t => t.text)));
			Report("volume", mc.VolumeText.text + ", listener volume " + AudioListener.volume);
			// Button and image alpha are taken from the first entry of transparencyObjects.
			Report("transparency", mc.TransparencyText.text + ", button alpha " + mc.transparencyObjects[0].normalColor.a + ", image alpha " + mc.transparencyObjects[0].GetComponent<UnityEngine.UI.Image>().color.a + ", preview alpha " + mc.transPreview.color.a);
			Report("steering angle", mc.SensitiveText.text + ", P1 maxSteerAngle " + GameObject.Find("P1").GetComponent<CarController>().maxSteerAngle);
			Report("button size", mc.ButtonSizeText.text + ", Small " + controls.Small + ", Normal " + controls.Normal);
			Report("screen view", mc.ScreenViewText.text + ", follow " + camera.GetComponent<OrthoSmoothFollow>().enabled + ", zoom " + camera.GetComponent<tk2dCamera>().ZoomFactor + ", lap-time HUD at " + V(GameObject.Find("P1_LapTime").transform.position) + " scale " + V(GameObject.Find("P1_LapTime").transform.localScale));
			Report("steering type", mc.SteeringTypeText.text + ", Buttons " + controls.Buttons + ", layout sprites " + mc.Layout1ON.GetComponent<tk2dSlicedSprite>().spriteName + " " + mc.Layout2ON.GetComponent<tk2dSlicedSprite>().spriteName);
			Report("layout", mc.Layout);
		}
		// Each button is read through its Controls field of the same name.
		foreach (string button in new[] { "Throttle", "Brake", "Reset", "Left", "Right" })
		{
			GameObject g = (GameObject)typeof(Controls).GetField(button).GetValue(controls);
			Report(button, g.activeSelf ? "shown at " + V(g.transform.localPosition) + " scale " + V(g.transform.localScale) : "hidden");
		}
		ControlSize size = GameObject.Find("Canvas").GetComponent<ControlSize>();
		Report("wheel", size.steeringWheel.enabled ? "shown at " + V(size.steeringWheel.rectTransform.anchoredPosition3D) : "hidden");
		Report("joystick", size.joystickParent.activeSelf ? "shown at " + V(size.joystick.rectTransform.anchoredPosition3D) : "hidden");
		// These names match the MainController fields, including Eight for the eighth row.
		string[] rows = { "First", "Second", "Third", "Fourth", "Fifth", "Sixth", "Seventh", "Eight" };
		for (int i = 0; i < 8; i++)
		{
			// A result row prints while its row object is active: name, time, then the PosNTotal
			// text.
			if (((GameObject)typeof(MainController).GetField(rows[i] + "Object").GetValue(mc)).activeSelf)
				Report("result " + (i + 1), Text(mc, rows[i] + "Name") + " " + Text(mc, rows[i] + "Time") + " " + Text(mc, "Pos" + (i + 1) + "Total"));
			// Final standings print only while the results menu is open and that row has a name.
			if (mc.ResultsMenu.activeSelf && Text(mc, rows[i] + "PosName") != "")
				Report("final standing " + (i + 1), Text(mc, rows[i] + "PosName") + " " + Text(mc, rows[i] + "Points"));
		}
	}

	static string Text(MainController mc, string field)
	{
		// field must name a public tk2dTextMesh field of MainController.
		return ((tk2dTextMesh)typeof(MainController).GetField(field).GetValue(mc)).text;
	}
}

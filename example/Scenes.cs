/*
 * Builds each scene's objects in code when the engine loads that scene by name, and builds the
 * kart prefabs once at registration. Register binds every name in the Tracklist pref to Race, plus
 * the main menu and the hall of fame, so prefs must be set before it runs. Obj makes a named,
 * tagged, optionally parented object. Part makes one for a public field of a component and stores
 * it in that field, so game scripts find their references wired. The names chosen here are the
 * ones Host looks up with GameObject.Find.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The scenes the game loads by name, built in code as a saved scene would hold them, and the
// vehicle prefabs it loads from Resources.
public static class Scenes
{
	public static readonly string[] Vehicles = { "FORCLASSIC", "FORNEW", "FOROLD", "TRACTOR", "MINOR", "MOTORBIKE" };

	public static void Register()
	{
		// Each track named in the Tracklist pref becomes a scene built by Race.
		foreach (string track in PlayerPrefsX.GetStringArray("Tracklist")) Engine.Scene(track, Race);
		Engine.Scene("2DMainMenu", MainMenu);
		Engine.Scene("HallOfFame", HallOfFame);
		// Six vehicles times eight slots gives 48 prefabs, at paths like FORNEW/P3_FORNEW, each
		// built right now by Kart.
		foreach (string vehicle in Vehicles)
			for (int n = 1; n <= 8; n++) Engine.Prefab(vehicle + "/P" + n + "_" + vehicle, Kart(n, vehicle));
	}

	public static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		// The tag is set at creation; Car, Checkpoint and the others are what scripts search for.
		GameObject g = new GameObject(name) { tag = tag };
		if (parent != null) g.transform.parent = parent.transform;
		// Activity is set after parenting; an object made active under an inactive parent stays
		// hidden until the parent is shown.
		g.SetActive(active);
		return g;
	}

	// An object for a public field of owner, named after the field; a UI item gets a label.
	public static GameObject Part(Component owner, string field, GameObject parent = null, bool active = true)
	{
		// field must be a public field of owner, typed GameObject or a Component type; the object
		// takes the field's name so Find by that name works.
		FieldInfo f = owner.GetType().GetField(field);
		GameObject g = Obj(field, parent, active);
		// A GameObject field gets the object itself; any other field gets a new component of the
		// field's type, added to it.
		if (f.FieldType == typeof(GameObject)) f.SetValue(owner, g);
		else f.SetValue(owner, g.AddComponent(f.FieldType));
		if (f.FieldType == typeof(tk2dUIItem)) Obj("Label", g).AddComponent<tk2dTextMesh>();
		// Returning the object lets callers add further components to it.
		return g;
	}

	static GameObject Kart(int n, string vehicle)
	{
		// The Car tag is what Track searches for each physics step.
		GameObject kart = Obj("P" + n + "_" + vehicle, tag: "Car");
		kart.layer = 10;
		kart.AddComponent<Timer>().selected = true;
		CarController car = kart.AddComponent<CarController>();
		// Slot 1 is the player, every other slot a computer driver.
		car.player = n == 1;
		car.computer = n != 1;
		kart.AddComponent<CarAIControl>();
		kart.AddComponent<CarUserControl>();
		kart.AddComponent<CarAudio>();
		kart.AddComponent<CarSelfRighting>();
		kart.AddComponent<RespawnPlayer>();
		kart.AddComponent<WaypointProgressTracker>();
		kart.AddComponent<Rigidbody>();
		// Only P1 records its route, which the ghosts replay.
		if (n == 1) kart.AddComponent<JRecordRoute>();
		Obj("Wheel", kart).AddComponent<Wheel>();
		// The paint child carries the slot number, as in bodyP1_paint, which Host checks for P1's
		// visibility.
		Obj("bodyP" + n + "_paint", kart).AddComponent<MeshRenderer>();
		// The vehicle-named child is how Host tells which vehicle a kart is.
		Obj(vehicle, kart).AddComponent<MeshRenderer>();
		return kart;
	}

	static void MainMenu()
	{
		GameObject menu = Obj("MainMenu");
		// Starts on the main menu page.
		menu.AddComponent<TwoDMenuControl>().MainMenuOn = true;
		GameObject news = Obj("News");
		// The ticker's start point; Host follows its x to notice the ticker wrapping.
		news.transform.position = new Vector3(60, -150, 0);
		news.AddComponent<tk2dTextMesh>();
		news.AddComponent<MeshRenderer>();
		news.AddComponent<ScrollText>().MainMenu = menu;
		Obj("InitStore").AddComponent<InitStore>();
		Obj("SliderLabel").AddComponent<ShowSliderValue>();
		SliderValuePosition slider = Obj("SliderValuePosition").AddComponent<SliderValuePosition>();
		// Both parts are children of the slider object; SliderValueText is the one Host watches
		// settle.
		Part(slider, "ScrollBar", slider.gameObject);
		Part(slider, "SliderValueText", slider.gameObject);
	}

	// Cards are 64 wide; missing art is a blank sprite collection.
	static void HallOfFame()
	{
		HallFame hall = Obj("HallFame").AddComponent<HallFame>();
		Part(hall, "TrackImages", hall.gameObject);
		Part(hall, "ScrollableArea", hall.gameObject);
		// contentContainer is a field of ScrollableArea, not of HallFame, so the content object is
		// wired into the scroll area while sitting under the HallFame object.
		Part(hall.ScrollableArea, "contentContainer", hall.gameObject);
		GameObject card = Part(hall, "prefabItem", hall.gameObject);
		hall.prefabItem.bMax = new Vector3(64, 40, 0);
		// These child names are the ones Host reads: Name, TrackPic, and Pos1 to Pos10 name and
		// time labels.
		Obj("Name", card).AddComponent<tk2dTextMesh>();
		Obj("TrackPic", card).AddComponent<tk2dSlicedSprite>();
		for (int k = 1; k <= 10; k++)
		{
			Obj("Pos" + k + "NameLabel", card).AddComponent<tk2dTextMesh>();
			Obj("Pos" + k + "TimeLabel", card).AddComponent<tk2dTextMesh>();
		}
		HallFameTracks tracks = Obj("HallFameTracks").AddComponent<HallFameTracks>();
		// ItemListButton also gets a toggle, whose IsOn state Host reports.
		Part(tracks, "ItemListButton", tracks.gameObject).AddComponent<tk2dUIToggleButton>();
		Part(tracks, "ItemMainText", tracks.gameObject);
		GameObject list = Part(tracks, "ItemList", tracks.gameObject);
		for (int i = 1; i <= 8; i++)
		{
			// Buttons 01 to 08 sit inside ItemList, each with its off and down labels as children.
			GameObject button = Part(tracks, "ItemButton0" + i, list);
			Part(tracks, "ItemButton0" + i + "TextOff", button);
			Part(tracks, "ItemButton0" + i + "TextDown", button);
		}
	}

	static void Race()
	{
		MainController mc = Obj("MainController", tag: "MainController").AddComponent<MainController>();
		// Menus and overlays start hidden; buttons placed under them cannot be found by
		// GameObject.Find until their menu opens, so click inputs aimed at them wait.
		foreach (string menu in new[] { "ExitMenu", "SettingsMenu", "NextRaceMenu", "ResultsMenu", "OnlineTop10Menu", "NotifyPopUp", "EndCounterObj", "TouchBlocker" })
			Part(mc, menu, mc.gameObject, false);
		Part(mc, "PlayerHUD", mc.gameObject);
		foreach (string button in new[] { "YesButton", "NoButton", "SettingsButton", "RestartButton" }) Part(mc, button, mc.ExitMenu);
		foreach (string item in new[] { "SaveButton", "SettingsExitButton", "SettingsResumeButton", "IncButtonSize", "DecButtonSize", "IncScreenView", "DecScreenView", "IncSteeringType", "DecSteeringType", "LayoutToggle1", "LayoutToggle2", "VolumeValue", "TransparencyValue", "SensitiveValue" })
			Part(mc, item, mc.SettingsMenu);
		foreach (string button in new[] { "NextRaceButton", "NextRaceButtonDisabled", "ExitButton", "OnlineTop10Button" }) Part(mc, button, mc.NextRaceMenu);
		// The final-results buttons start hidden inside the next-race menu.
		Part(mc, "FinalResultsButton", mc.NextRaceMenu, false);
		Part(mc, "FinalResultsButtonDisabled", mc.NextRaceMenu, false);
		foreach (string row in new[] { "First", "Second", "Third", "Fourth", "Fifth", "Sixth", "Seventh", "Eight" })
		{
			// For each place, a race result row in the next-race menu and a standings row in the
			// results menu, both hidden.
			Part(mc, row + "Object", mc.NextRaceMenu, false);
			Part(mc, row + "PosObject", mc.ResultsMenu, false);
		}
		Part(mc, "BackToButton", mc.ResultsMenu);
		Part(mc, "OnlineTop10BackButton", mc.OnlineTop10Menu);
		Part(mc, "NotifyOkButton", mc.NotifyPopUp);
		foreach (string sprite in new[] { "Layout1OFF", "Layout1ON", "Layout2OFF", "Layout2ON" }) Part(mc, sprite, mc.SettingsMenu).AddComponent<tk2dSlicedSprite>();
		// The steering-type text starts as STEERING.
		Part(mc, "SteeringTypeText", mc.SettingsMenu).GetComponent<tk2dTextMesh>().text = "STEERING";

		Controls controls = Obj("Controls").AddComponent<Controls>();
		GameObject canvas = Obj("Canvas");
		// Filled in loop order, Throttle first, then Brake, Left, Right and Reset; Host reads
		// entry 0.
		mc.transparencyObjects = new System.Collections.Generic.List<ETCButton>();
		foreach (string button in new[] { "Throttle", "Brake", "Left", "Right", "Reset" })
		{
			GameObject g = Part(controls, button, canvas);
			mc.transparencyObjects.Add(g.AddComponent<ETCButton>());
			g.AddComponent<Image>();
		}
		// BtnReset points at the Reset button's ETCButton.
		controls.BtnReset = controls.Reset.GetComponent<ETCButton>();
		Obj("Steer", canvas).AddComponent<Image>();
		Obj("Joystick", canvas).AddComponent<Image>();
		canvas.AddComponent<ControlSize>();

		// The camera starts above the centre of the track circle, at height 60.
		GameObject camera = Obj("PlayerCamera");
		camera.transform.position = new Vector3(0, 60, 0);
		camera.AddComponent<OrthoSmoothFollow>();
		camera.AddComponent<tk2dCamera>();
		camera.AddComponent<FadeInOut>();
		Obj("P1_LapTime");
		Obj("P1_HUD").AddComponent<tk2dCameraAnchor>();
		Obj("HUD").AddComponent<HUD>();

		StartPoints start = Obj("StartPoints").AddComponent<StartPoints>();
		// Slot n starts 0.004 n of a lap behind the line, slot 1 about 1.26 units back, matching
		// the progress Track gives each kart at start.
		for (int n = 1; n <= 8; n++)
		{
			GameObject point = Obj("StartPoint" + n, start.gameObject);
			point.transform.position = Track.PointAt(-0.004f * n);
			// Fields startPoint1 to startPoint8 are set by name.
			typeof(StartPoints).GetField("startPoint" + n).SetValue(start, point.transform);
		}
		// Checkpoints lie at a quarter, a half and three quarters of a lap; Checkpoint1 is at
		// about (50, 0, 0).
		for (int i = 1; i <= 3; i++) Obj("Checkpoint" + i, tag: "Checkpoint").transform.position = Track.PointAt(i * 0.25f);
		HSController scores = Obj("MAIN").AddComponent<HSController>();
		Part(scores, "Top10List", mc.OnlineTop10Menu);
		string proxy = Environment.GetEnvironmentVariable("http_proxy");
		// The score base is the proxy with trailing slashes removed plus /top10/; with no proxy it
		// is empty.
		scores.topScoresURL = string.IsNullOrEmpty(proxy) ? "" : proxy.TrimEnd('/') + "/top10/";
		JSpawnGhosts ghosts = Obj("Ghosts").AddComponent<JSpawnGhosts>();
		// The ghost template stays inactive; JSpawnGhosts gets its JGhostCar as original.
		GameObject ghost = Obj("Ghost", active: false);
		ghost.AddComponent<Rigidbody>();
		ghosts.original = ghost.AddComponent<JGhostCar>();
		Obj("SpawnTrigger", tag: "SpawnTrigger");
		Obj("Bridge", tag: "Bridge");
		Obj("BridgeRespawn").transform.position = new Vector3(0, 2, -60);
		Obj("BridgeRespawnPoint").transform.position = new Vector3(10, 0, -60);
		// Track moves the karts round the same circle that placed the start points and checkpoints
		// above.
		Obj("Track").AddComponent<Track>();
	}
}

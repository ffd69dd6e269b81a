/*
 * Drives the in-race escape menu through MainController: pausing and resuming, restarting, exiting
 * with the season saved into prefs, and the settings page. It also checks how ButtonSize,
 * ControlLayout, ScreenView and SteeringType place the touch controls. Escape and Set each advance
 * one frame after their input, so the menu has handled that input before the test reads any state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static void Escape()
	{
		Engine.Press(KeyCode.Escape);
		Engine.Frame();
	}

	static void Set(string item, string value)
	{
		Host.Apply("set=" + item + "=" + value);
		Engine.Frame();
	}

	[Fact]
	public void EscapePausesResumeRestoresAndExitSavesTheSeason()
	{
		MainController mc = Race();
		Engine.Run(8f);
		Escape();
		Frames(1);
		HUD hud = GameObject.Find("HUD").GetComponent<HUD>();
		string lapTime = hud.P1LapTimeText.text;
		// Fifty frames pass while paused; with Time.timeScale at 0 the lap time text must not
		// change.
		Frames(50);
		Assert.True(mc.ExitMenu.activeSelf && mc.pause);
		Assert.Equal((0f, lapTime), (Time.timeScale, hud.P1LapTimeText.text));
		Click("NoButton");
		Engine.Frame();
		// Resuming restores 1.5, the race's running time scale, not 1.
		Assert.Equal(1.5f, Time.timeScale);
		Assert.False(mc.ExitMenu.activeSelf);
		Escape();
		// Yes leads to 2DMainMenu and stores the season: the current track, SeasonSaved 1 with
		// SeasonLoaded 0, and the lap count, player count, player name and track list from Race's
		// prefs.
		Click("YesButton");
		Engine.Run(3f);
		Assert.Equal("2DMainMenu", Application.loadedLevelName);
		Assert.Equal(("Kiemola", 1, 0, 2, "4", "Ann"), (PlayerPrefs.GetString("SavedThisTrack"), PlayerPrefs.GetInt("SeasonSaved"), PlayerPrefs.GetInt("SeasonLoaded"), PlayerPrefs.GetInt("SavedLapCount"), PlayerPrefs.GetString("SavedPlayerCount"), PlayerPrefs.GetString("SavedPlayerName")));
		Assert.Equal(new[] { "Kiemola", "Boxi" }, PlayerPrefsX.GetStringArray("SavedTrackList"));
	}

	[Fact]
	public void RestartReloadsTheTrackAndCountsDownAgain()
	{
		MainController mc = Race();
		Engine.Run(8f);
		Escape();
		// Restart reloads the scene, so a new MainController replaces the old one. A frame later
		// the counter is back at GET READY!! and timeScale is 1.5.
		Click("RestartButton");
		Engine.Frame();
		MainController reloaded = GameObject.Find("MainController").GetComponent<MainController>();
		Assert.NotSame(mc, reloaded);
		Engine.Frame();
		Assert.Equal(("Kiemola", "GET READY!!", 1.5f), (Application.loadedLevelName, reloaded.Counter.text, Time.timeScale));
	}

	[Fact]
	public void SavedSeasonTakesLapsPlayersAndNameFromSavedKeys()
	{
		// With SeasonLoaded 1 the race takes laps, player count and name from the Saved keys, so
		// Race's LapCount 2 and P1Name Ann give way to 3 and Bob.
		MainController mc = Race("SeasonLoaded=1", "SavedLapCount=3", "SavedPlayerCount=4", "SavedPlayerName=Bob");
		Engine.Frame();
		Assert.Equal((3, "4", "Bob"), (mc.MaximumLaps, mc.PlayerCount, Kart(1).GetComponent<Timer>().PlayerName));
	}

	[Fact]
	public void ExitAfterTheRaceKeepsTheNextTrackTheNewTotalsAndTheLapRecord()
	{
		MainController mc = Race("P2Points=20");
		while (!mc.finished) Engine.Frame();
		Escape();
		// After the finish, Escape does not open the exit menu.
		Assert.False(mc.ExitMenu.activeSelf);
		Click("ExitButton");
		Engine.Run(3f);
		// Exiting after a finished race clears SavedThisTrack and stores the next track instead,
		// Boxi, the second entry in Tracklist.
		Assert.Equal(("2DMainMenu", "", "Boxi"), (Application.loadedLevelName, PlayerPrefs.GetString("SavedThisTrack"), PlayerPrefs.GetString("SavedNextTrack")));
		// Saved totals include this race: P2 starts at 20 and wins 14 to reach 34, and P1 comes
		// second for 12.
		Assert.Equal((12f, 34f), (PlayerPrefs.GetFloat("SavedP1Points"), PlayerPrefs.GetFloat("SavedP2Points")));
		PlayerPrefs.SetString("CurrentTrackName", "Kiemola");
		Assert.Equal("Ann", Assert.Single(Laptimes.LoadHOF().LapTime).UserName);
	}

	[Fact]
	public void SettingsApplyLiveAndSaveWritesThePrefs()
	{
		MainController mc = Race("ButtonSize=Normal", "ScreenView=Follow", "SteeringType=STEERING", "ControlLayout=Layout1");
		Engine.Run(5f);
		Escape();
		Click("SettingsButton");
		Engine.Frame();
		// Escape on the settings page leaves it open and does not bring back the exit menu.
		Escape();
		Assert.True(mc.SettingsMenu.activeSelf && !mc.ExitMenu.activeSelf);
		// The labels show Race's prefs in capitals.
		Assert.Equal(("VOLUME", "SAVE", "NORMAL", "FOLLOW"), (mc.Volume_Text.text, mc.Save_Texts[0].text, mc.ButtonSizeText.text, mc.ScreenViewText.text));
		Set("VolumeValue.Value", "0.5");
		Set("TransparencyValue.Value", "0.4");
		Set("SensitiveValue.Value", "0.3");
		// Transparency 0.4 reaches the buttons' normal color, their Image alpha and the preview
		// alike.
		Assert.Equal((0.5f, 0.4f, 0.4f, 0.4f), (AudioListener.volume, mc.transparencyObjects[0].normalColor.a, mc.transparencyObjects[0].GetComponent<UnityEngine.UI.Image>().color.a, mc.transPreview.color.a));
		// A sensitivity of 0.3 gives a steer angle of 14.4 degrees, shown rounded as 14 deg; 1
		// gives 32.
		Assert.Equal((14.4f, "14 deg"), (Kart(1).GetComponent<CarController>().maxSteerAngle, mc.SensitiveText.text));
		Set("SensitiveValue.Value", "1");
		Assert.Equal(32f, Kart(1).GetComponent<CarController>().maxSteerAngle);
		Click("IncButtonSize");
		// Stepping the view down from Follow switches off the camera's follow script and sets zoom
		// 1; stepping steering down gives BUTTONS.
		Click("DecScreenView");
		Click("DecSteeringType");
		Set("LayoutToggle2.IsOn", "on");
		Controls controls = GameObject.Find("Controls").GetComponent<Controls>();
		Assert.Equal(("SMALL", true, "BUTTONS", true, "layout1_buttons"), (mc.ButtonSizeText.text, controls.Small, mc.SteeringTypeText.text, controls.Buttons, mc.Layout1ON.GetComponent<tk2dSlicedSprite>().spriteName));
		Assert.Equal((false, 1f), (GameObject.Find("PlayerCamera").GetComponent<OrthoSmoothFollow>().enabled, GameObject.Find("PlayerCamera").GetComponent<tk2dCamera>().ZoomFactor));
		Click("SaveButton");
		Engine.Frame();
		Assert.Equal((true, "SAVED"), (mc.NotifyPopUp.activeSelf, mc.NotifyText.text));
		// Save writes every setting, for example Layout2 from the toggle and Volume 0.5 from the
		// slider.
		Assert.Equal(new object[] { "Layout2", "BUTTONS", "Single", "Large", 0.5f, 1f, 0.4f }, new object[] { PlayerPrefs.GetString("ControlLayout"), PlayerPrefs.GetString("SteeringType"), PlayerPrefs.GetString("ScreenView"), PlayerPrefs.GetString("ButtonSize"), PlayerPrefs.GetFloat("Volume"), PlayerPrefs.GetFloat("Sensitive"), PlayerPrefs.GetFloat("Transparency") });
		Click("NotifyOkButton");
		Click("SettingsResumeButton");
		Engine.Frame();
		// Resuming closes the popup and the settings page and restores timeScale 1.5.
		Assert.Equal((false, false, 1.5f), (mc.NotifyPopUp.activeSelf, mc.SettingsMenu.activeSelf, Time.timeScale));
		// With BUTTONS steering the left and throttle buttons show.
		Assert.True(controls.Left.activeSelf && controls.Throttle.activeSelf);
	}

	/// <summary>
	/// Each row gives one combination, the throttle's expected x and x scale, and whether the left
	/// button shows; that happens only in the BUTTONS row.
	/// </summary>
	[Theory]
	[InlineData("Normal", "Layout1", "Single", "STEERING", -105f, 22.652123f, false)]
	[InlineData("Normal", "Layout2", "Single", "BUTTONS", 105f, 22.652123f, true)]
	[InlineData("Large", "Layout1", "Follow", "JOYSTICK", -64.4f, 26.137065f, false)]
	public void ControlLayoutFollowsSizeLayoutViewAndSteering(string size, string layout, string view, string steering, float throttleX, float scaleX, bool leftShown)
	{
		MainController mc = Race("ButtonSize=" + size, "ControlLayout=" + layout, "ScreenView=" + view, "SteeringType=" + steering);
		Engine.Frame();
		Controls controls = GameObject.Find("Controls").GetComponent<Controls>();
		Assert.Equal((throttleX, 0f), (controls.Throttle.transform.localPosition.x, controls.Throttle.transform.localScale.z));
		Assert.Equal(scaleX, controls.Throttle.transform.localScale.x, 4);
		Assert.Equal(leftShown, controls.Left.activeSelf);
		ControlSize sizes = GameObject.Find("Canvas").GetComponent<ControlSize>();
		// Only STEERING enables the wheel, and only JOYSTICK shows the joystick.
		Assert.Equal(steering == "STEERING", sizes.steeringWheel.enabled);
		Assert.Equal(steering == "JOYSTICK", sizes.joystickParent.activeSelf);
		// The throttle is moved away and SettingsOn is set, and the next frame must put it back at
		// the same x.
		controls.Throttle.transform.localPosition = Vector3.zero;
		mc.SettingsOn = true;
		Engine.Frame();
		Assert.Equal(throttleX, controls.Throttle.transform.localPosition.x);
	}
}

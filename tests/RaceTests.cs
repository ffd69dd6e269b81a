/*
 * Exercises a race from spawn to season end through MainController, the karts' Timer,
 * CarController and CarAIControl components, and the HUD. Race sets four players, two laps and two
 * tracks, Kiemola then Boxi, unless a test overrides a pref. Karts are named P1 to P8 by grid
 * place, with P1 under user control and the others driven by AI. Several tests write Timer or
 * tracker fields directly and then advance a frame, so the next update acts on those values.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
	[Fact]
	public void SpawnsTheChosenVehicleOnTheGridNamedByPlace()
	{
		Race("PlayerCount=8", "VEHICLE=MINOR");
		GameObject[] karts = GameObject.FindGameObjectsWithTag("Car");
		Assert.Equal(new[] { "P1", "P2", "P3", "P4", "P5", "P6", "P7", "P8" }, karts.Select(k => k.name).OrderBy(n => n));
		Assert.All(karts, k => Assert.NotNull(k.transform.Find("MINOR")));
		// Grid places step back by 0.004 along the track, so P3 sits at -0.012.
		Assert.Equal(Track.PointAt(-0.004f * 3), Kart(3).transform.position);
	}

	[Fact]
	public void CountdownStartsControlsAndTimersAndTunesOnlyAiKarts()
	{
		MainController mc = Race();
		List<string> shown = new List<string>();
		while (mc.Counter.text != "GO!!")
		{
			Engine.Frame();
			// Each new counter text is recorded once, which gives the countdown sequence.
			if (shown.LastOrDefault() != mc.Counter.text) shown.Add(mc.Counter.text);
		}
		Assert.Equal(new[] { "GET READY!!", "3", "2", "1", "GO!!" }, shown);
		Assert.True(Kart(1).GetComponent<CarUserControl>().enabled && Kart(1).GetComponent<Timer>().raceStarted);
		Assert.True(Kart(2).GetComponent<CarAIControl>().enabled);
		// P1 keeps torque 40 and caution 100, while P2 at Difficulty 2 gets torque 50.
		Assert.Equal((40f, 100f), (Kart(1).GetComponent<CarController>().maxTorque, Kart(1).GetComponent<CarAIControl>().cautiousMaxDistance));
		Assert.Equal((50f, 100f), (Kart(2).GetComponent<CarController>().maxTorque, Kart(2).GetComponent<CarAIControl>().cautiousMaxDistance));
	}

	/// <summary>
	/// Torque rises by 5 per difficulty step from 40, and caution is 100, 150, 100 and 50 for
	/// difficulties 0 to 3.
	/// </summary>
	[Theory]
	[InlineData(0, 40f, 100f)]
	[InlineData(1, 45f, 150f)]
	[InlineData(3, 55f, 50f)]
	public void DifficultySetsAiTorqueAndCaution(int difficulty, float torque, float caution)
	{
		Race("Difficulty=" + difficulty);
		Engine.Run(1f);
		Assert.Equal((torque, caution), (Kart(4).GetComponent<CarController>().maxTorque, Kart(4).GetComponent<CarAIControl>().cautiousMaxDistance));
	}

	[Fact]
	public void HudShowsLapTimesPositionRacersAndLaps()
	{
		Race();
		HUD hud = GameObject.Find("HUD").GetComponent<HUD>();
		Timer p1 = Kart(1).GetComponent<Timer>();
		while (p1.lapCount < 1) Engine.Frame();
		// The second lap is timed from the frame on which lap one was counted, so bestTime must
		// fall within 0.2 seconds of it.
		float lapStart = Time.time;
		while (p1.lapCount < 2) Engine.Frame();
		Engine.Frame();
		Assert.Equal(("4", "2", "2", "2"), (hud.P1RacersText.text, hud.P1MaxLapText.text, hud.P1LapText.text, hud.P1PosText.text));
		Assert.Equal(p1.bestTimeString, hud.P1BestTimeText.text);
		Assert.Equal(Time.time - lapStart, p1.bestTime, 0.2f);
		// The lap timer restarted at the line, so its text shows under a tenth of a second.
		Assert.StartsWith("00:00:0", hud.P1LapTimeText.text);
	}

	[Fact]
	public void FinishAddsPointsByOrderShowsTimesAndSpeedsUpAfterP1()
	{
		MainController mc = Race("P2Points=20");
		while (!Kart(1).GetComponent<Timer>().finished) Engine.Frame();
		// Once P1 finishes, the time scale goes to 3 and the next-race menu and end counter show.
		Assert.Equal(3f, Time.timeScale);
		Assert.True(mc.NextRaceMenu.activeSelf && mc.EndCounterObj.activeSelf);
		while (mc.finishedKarts.Count < 4) Engine.Frame();
		Engine.Frame();
		Assert.Equal(new[] { "P2", "P1", "P3", "P4" }, mc.finishedKarts.Select(k => k.name));
		// Points by finishing order are 14, 12, 9 and 6. P2 starts at 20 and wins to reach 34, and
		// P1, second, gets 12.
		Assert.Equal(new[] { 12f, 34f, 9f, 6f }, Enumerable.Range(1, 4).Select(n => PlayerPrefs.GetFloat("P" + n + "Points")));
		Assert.Equal(("Mr. Blue", "(34)", "Ann", "(12)"), (mc.FirstName.text, mc.Pos1Total.text, mc.SecondName.text, mc.Pos2Total.text));
		Assert.Matches(@"^00:40:\d{3}$", mc.FirstTime.text);
		// The end counter hides once all four karts are in.
		Assert.False(mc.EndCounterObj.activeSelf);
	}

	[Fact]
	public void SeasonCarriesPointsToTheLastTrackThenShowsStandingsAndResets()
	{
		MainController mc = Race();
		Engine.Run(60f);
		Click("NextRaceButton");
		Engine.Run(5f);
		Assert.Equal("Boxi", Application.loadedLevelName);
		// Kiemola's record is read after moving on: Ann's best lap was saved when the race left
		// the track.
		PlayerPrefs.SetString("CurrentTrackName", "Kiemola");
		Assert.Equal("Ann", Assert.Single(Laptimes.LoadHOF().LapTime).UserName);
		mc = GameObject.Find("MainController").GetComponent<MainController>();
		// Boxi is the last track in the list, so the next level is the main menu.
		Assert.Equal("2DMainMenu", mc.NextLevelName);
		Engine.Run(60f);
		Click("FinalResultsButton");
		Engine.Frame();
		Assert.True(mc.ResultsMenu.activeSelf);
		// After two races the standings fit two wins at 14 each for Mr. Blue (28) and two second
		// places at 12 each for Ann (24).
		Assert.Equal(("Mr. Blue", "28", "Ann", "24"), (mc.FirstPosName.text, mc.FirstPoints.text, mc.SecondPosName.text, mc.SecondPoints.text));
		Click("BackToButton");
		Engine.Run(5f);
		Assert.Equal("2DMainMenu", Application.loadedLevelName);
		// Going back resets every player's points, P1 to P8, to 0.
		Assert.All(Enumerable.Range(1, 8), n => Assert.Equal(0f, PlayerPrefs.GetFloat("P" + n + "Points")));
	}

	[Fact]
	public void CameraEasesTowardP1KeepingItsHeight()
	{
		Race();
		Transform camera = GameObject.Find("PlayerCamera").transform;
		Engine.Run(0.5f);
		Vector3 early = camera.position;
		Engine.Run(2f);
		Vector3 p1 = Kart(1).transform.position;
		// The camera stays at height 60 while it closes on P1 in x and z.
		Assert.Equal(60f, camera.position.y);
		Assert.True((camera.position - new Vector3(p1.x, 60, p1.z)).magnitude < (early - new Vector3(p1.x, 60, p1.z)).magnitude);
		// It trails behind the kart, with its z between 0 and P1's.
		Assert.True(camera.position.z > 0f && camera.position.z < p1.z);
	}

	[Fact]
	public void LapCountsOnlyAfterEveryCheckpoint()
	{
		Race();
		Timer p1 = Kart(1).GetComponent<Timer>();
		while (p1.lapCount < 1) Engine.Frame();
		// With no checkpoints passed, the lap call is ignored; after three passes it counts.
		p1.checkpointCount = 0;
		p1.IncreaseLapCount(Kart(1));
		Assert.Equal(1, p1.lapCount);
		for (int i = 0; i < 3; i++) p1.CheckpointPass();
		p1.IncreaseLapCount(Kart(1));
		Assert.Equal(2, p1.lapCount);
	}

	[Fact]
	public void BestLapKeepsTheFastestAndTimesTheNextFromTheLine()
	{
		Race();
		Engine.Frame();
		Timer p1 = Kart(1).GetComponent<Timer>();
		// A line time of 30 after a previous mark of 10 makes a 20-second lap, and lastFLTime
		// moves to 30 for the next lap.
		p1.lapCount = 1;
		p1.checkpointCount = 3;
		p1.fullTime = 30f;
		p1.lastFLTime = 10f;
		p1.ResetLapTimer();
		Assert.Equal((20f, "00:20:000", 30f), (p1.bestTime, p1.bestTimeString, p1.lastFLTime));
		p1.fullTime = 55f;
		// The 25-second lap (55 - 30) is slower, so bestTime stays at 20 while lastFLTime still
		// moves on.
		p1.ResetLapTimer();
		Assert.Equal((20f, 55f), (p1.bestTime, p1.lastFLTime));
	}

	[Fact]
	public void RaceOrderIsByLapsThenProgress()
	{
		MainController mc = Race();
		Engine.Frame();
		Kart(3).GetComponent<Timer>().lapCount = 1;
		Kart(2).GetComponent<WaypointProgressTracker>().progressDistance = 5f;
		Kart(4).GetComponent<WaypointProgressTracker>().progressDistance = 2f;
		// P3 leads on laps. P2 and P4 share lap 0 and are ordered by progress, 5 over 2. P1 has
		// the least progress and places 4th.
		Engine.Frame();
		Assert.Equal(new[] { "P3", "P2", "P4", "P1" }, mc.sortedKarts.Select(k => k.name));
		Assert.Equal(4, Kart(1).GetComponent<Timer>().position);
	}
}

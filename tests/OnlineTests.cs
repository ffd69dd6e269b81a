/*
 * Covers the features that fetch over HTTP from the local test server: the online top-ten list on
 * the next-race menu and the news ticker on the main menu. It also checks the main menu's slider
 * labels. FinishedRace points HSController at a scores address and runs a short race until the
 * next-race menu shows. MainMenu writes or deletes the served news file before it loads the menu.
 */
using System.IO;
using System;
using UnityEngine;
using Xunit;

public class OnlineTests : GameTest
{
	static MainController FinishedRace(string connect, string scoresUrl)
	{
		// One lap and two players keep the race short; ConnectOK decides whether the top-ten
		// button can be used.
		MainController mc = Race("PlayerCount=2", "LapCount=1", "ConnectOK=" + connect);
		GameObject.Find("MAIN").GetComponent<HSController>().topScoresURL = scoresUrl;
		while (!mc.NextRaceMenu.activeSelf) Engine.Frame();
		return mc;
	}

	[Fact]
	public void OnlineTop10ShowsTheTrackListAndBackReturnsToNextRace()
	{
		// The served top10 folder holds Kiemola.txt, named for the first track, and the shown list
		// must equal its contents.
		MainController mc = FinishedRace("1", "http://127.0.0.1:" + Server.Port + "/top10/");
		Click("OnlineTop10Button");
		Frames(3);
		Assert.True(mc.OnlineTop10Menu.activeSelf && !mc.NextRaceMenu.activeSelf);
		Assert.Equal("1. Ann 00:10:499\n2. Bob 00:11:020", GameObject.Find("MAIN").GetComponent<HSController>().Top10List.text);
		Click("OnlineTop10BackButton");
		Assert.True(mc.NextRaceMenu.activeSelf && !mc.OnlineTop10Menu.activeSelf);
	}

	[Fact]
	public void OnlineTop10IsGreyedWithoutConnection()
	{
		MainController mc = FinishedRace("0", "");
		// Without a connection the click cannot reach the button, and its text is dimmed to red
		// 0.3.
		Assert.False(Host.Apply("click=OnlineTop10Button"));
		Assert.Equal(0.3f, mc.OnlineTop10Text.color.r);
	}

	[Fact]
	public void OnlineTop10StaysEmptyWhenTheServerIsDown()
	{
		// Nothing answers on port 1 of the loopback, so the download fails; the menu still opens,
		// with an empty list.
		MainController mc = FinishedRace("1", "http://127.0.0.1:1/top10/");
		Click("OnlineTop10Button");
		Engine.Run(1f);
		Assert.Equal("", GameObject.Find("MAIN").GetComponent<HSController>().Top10List.text);
		Assert.True(mc.OnlineTop10Menu.activeSelf);
	}

	static GameObject MainMenu(string news)
	{
		// A null text deletes the file, so the feed download fails.
		if (news == null) File.Delete(Path.Combine(Served, "feed", "news.txt"));
		else File.WriteAllText(Path.Combine(Served, "feed", "news.txt"), news);
		Scenes.Register();
		Engine.Load("2DMainMenu");
		Frames(3);
		return GameObject.Find("News");
	}

	[Fact]
	public void NewsTickerScrollsToItsEndAndLoopsWhileTheMenuIsOn()
	{
		GameObject news = MainMenu(new string('n', 100));
		// A 100-character text ends its scroll at x -320.
		Assert.Equal((new string('n', 100), -320f), (news.GetComponent<tk2dTextMesh>().text, news.GetComponent<ScrollText>().endPos.x));
		float last = news.transform.position.x, farthest = last;
		int loops = 0;
		// Fifteen seconds of frames. Any rise in x must be a jump back to the start at 60, and it
		// counts as one loop.
		for (int i = 0; i < 15f / Engine.FrameTime; i++)
		{
			Engine.Frame();
			float x = news.transform.position.x;
			if (x > last) Assert.Equal(60f, x);
			loops += x > last ? 1 : 0;
			farthest = System.Math.Min(farthest, x);
			last = x;
		}
		// Two loops fit in the fifteen seconds, and the lowest x reached is the end point.
		Assert.Equal((2, -320f), (loops, farthest));
		// Turning MainMenuOn off hides the ticker on the next frame.
		GameObject.Find("MainMenu").GetComponent<TwoDMenuControl>().MainMenuOn = false;
		Engine.Frame();
		Assert.False(news.GetComponent<MeshRenderer>().enabled);
	}

	[Theory]
	[InlineData(299, -956.8f)]
	[InlineData(300, -660f)]
	public void NewsTickerEndDependsOnTheTextLength(int length, float endX)
	{
		Assert.Equal(endX, MainMenu(new string('n', length)).GetComponent<ScrollText>().endPos.x, 3);
	}

	[Fact]
	public void NewsTickerIsEmptyWhenTheDownloadFails()
	{
		GameObject news = MainMenu(null);
		// A failed download leaves the text empty and the end point at 0.
		Assert.Equal(("", 0f), (news.GetComponent<tk2dTextMesh>().text, news.GetComponent<ScrollText>().endPos.x));
	}

	[Fact]
	public void SliderLabelsShowPercentAndMoveToTheirSideAndInitIsCleared()
	{
		PlayerPrefs.SetString("init", "1");
		MainMenu("news");
		// Loading the menu deletes the init key.
		Assert.False(PlayerPrefs.HasKey("init"));
		GameObject.Find("SliderLabel").GetComponent<ShowSliderValue>().UpdateLabel(0.25f);
		Assert.Equal("25%", GameObject.Find("SliderLabel").GetComponent<UnityEngine.UI.Text>().text);
		Transform label = GameObject.Find("SliderValueText").transform;
		Engine.Run(10f);
		// After ten seconds the label has eased to x 1.8; with the scroll bar at 0.8 it eases to
		// about 0.906.
		Assert.Equal(1.8f, label.localPosition.x, 2);
		Host.Apply("set=ScrollBar.Value=0.8");
		Engine.Run(10f);
		Assert.Equal(0.906f, label.localPosition.x, 2);
	}
}

/*
 * Checks the hall of fame: lap records saved per track through Laptimes, the scrolling cards that
 * list each track's ten fastest times, and the track drop-down. Record seeds a track's saved list
 * and Rows reads a card back as name-and-time strings. Each test puts its data on disk before it
 * loads the scene that shows that data.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class HallOfFameTests : GameTest
{
	/// <summary>
	/// Loads the list for the track named in CurrentTrackName and appends the given times under the
	/// names R1, R2 and so on, in argument order.
	/// </summary>
	static void Record(string track, params float[] times)
	{
		PlayerPrefs.SetString("CurrentTrackName", track);
		Laptimes laptimes = Laptimes.LoadHOF();
		for (int i = 0; i < times.Length; i++) laptimes.LapTime.Add(new BestTime { UserName = "R" + (i + 1), TrackName = track, Fastest = times[i], LapDate = DateTime.Now });
		// The track is loaded before Save so that Save writes under that track, which is the file
		// LoadHOF finds through CurrentTrackName.
		Engine.Load(track);
		laptimes.Save();
	}

	static string[] Rows(Transform card)
	{
		// Joins each of the ten rows' name and time labels with a space. It drops rows where both
		// labels are empty, which come out as a single space, so an untouched card gives an empty
		// array.
		return Enumerable.Range(1, 10).Select(k => card.Find("Pos" + k + "NameLabel").GetComponent<tk2dTextMesh>().text + " " + card.Find("Pos" + k + "TimeLabel").GetComponent<tk2dTextMesh>().text).Where(r => r != " ").ToArray();
	}

	[Fact]
	public void NextRaceAddsTheBestLapAndKeepsEarlierEntries()
	{
		Record("Kiemola", 12.5f);
		MainController mc = Race();
		while (!mc.finished) Engine.Frame();
		Click("NextRaceButton");
		// Set again before reading, since LoadHOF picks its file by this key.
		PlayerPrefs.SetString("CurrentTrackName", "Kiemola");
		// The seeded R1 entry is kept and Ann's lap is appended after it, without sorting.
		Assert.Equal(new[] { "R1", "Ann" }, Laptimes.LoadHOF().LapTime.Select(t => t.UserName));
		Assert.Equal(Kart(1).GetComponent<Timer>().bestTime, Laptimes.LoadHOF().LapTime[1].Fastest);
	}

	[Fact]
	public void CardsShowEachTracksTenFastestTimesWithoutTheEmptyMarker()
	{
		// Twelve times are seeded, but only the ten fastest show, so 500 and 60 drop out. R8's 11
		// tops the card as 00:11:000.
		Record("Eltsu", 31.2f, 12.5f, 500f, 20.75f, 15f, 18.25f, 40.5f, 11f, 25.125f, 13.333f, 60f, 14.5f);
		Scenes.Register();
		Engine.Load("HallOfFame");
		Frames(1);
		HallFame hall = GameObject.Find("HallFame").GetComponent<HallFame>();
		Transform[] cards = hall.ScrollableArea.contentContainer.transform.Cast<Transform>().ToArray();
		Assert.Equal(hall.TrackNames, cards.Select(c => c.name));
		Assert.Equal((10f, 28.05f), (cards[5].localPosition.x, hall.ScrollableArea.ContentLength));
		Transform eltsu = cards[5];
		Assert.Equal(("Eltsu", "eltsu"), (eltsu.Find("Name").GetComponent<tk2dTextMesh>().text, eltsu.Find("TrackPic").GetComponent<tk2dSlicedSprite>().spriteName));
		// Rows run in ascending time, shown as 00:seconds:milliseconds, so 13.333 reads 00:13:333.
		Assert.Equal(new[] { "R8 00:11:000", "R2 00:12:500", "R10 00:13:333", "R12 00:14:500", "R5 00:15:000", "R6 00:18:250", "R4 00:20:750", "R9 00:25:125", "R1 00:31:200", "R7 00:40:500" }, Rows(eltsu));
		// The first card's track has no saved times, so none of its rows has text.
		Assert.Empty(Rows(cards[0]));
		Assert.Equal("kiemola_short", cards[8].Find("TrackPic").GetComponent<tk2dSlicedSprite>().spriteName);
	}

	[Fact]
	public void DropDownPutsThePressedTrackInTheMainText()
	{
		Scenes.Register();
		Engine.Load("HallOfFame");
		Frames(1);
		HallFameTracks tracks = GameObject.Find("HallFameTracks").GetComponent<HallFameTracks>();
		Assert.Equal(("Kiemola", "Kiemola", "Manzo"), (tracks.ItemMainText.text, PlayerPrefs.GetString("CurrentTrackName"), tracks.ItemButton08TextOff.text));
		// Pressing an item while the list toggle is off leaves the main text unchanged.
		Host.Apply("press=ItemButton03");
		Frames(1);
		Assert.Equal("Kiemola", tracks.ItemMainText.text);
		Host.Apply("set=ItemListButton.IsOn=on");
		Frames(1);
		Assert.Equal(("Kruunu", "Kruunu"), (tracks.ItemMainText.text, tracks.CurrentTrack));
		// With the list open, the pressed item's name goes to the main text, the list closes and
		// its toggle turns off.
		Host.Apply("press=ItemButton06");
		Frames(1);
		Assert.Equal(("Eltsu", false, false), (tracks.ItemMainText.text, tracks.ItemList.activeSelf, tracks.ItemListButton.GetComponent<tk2dUIToggleButton>().IsOn));
	}
}

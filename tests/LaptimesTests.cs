/*
 * Checks that a saved lap reads back through Load, which follows the loaded level, and through
 * LoadHOF, which follows the CurrentTrackName pref.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LaptimesTests : GameTest
{
	[Fact]
	public void SavedLapReadsBackByLoadedTrackAndByStoredTrackName()
	{
		Engine.Load("Kiemola");
		Laptimes laptimes = Laptimes.Load();
		Assert.Empty(laptimes.LapTime);
		laptimes.LapTime.Add(new BestTime { UserName = "Ann", TrackName = "Kiemola", Fastest = 75.25f, LapDate = DateTime.Now });
		laptimes.Save();

		// The file is named after the loaded track and sits in Engine.DataPath.
		Assert.True(File.Exists(Path.Combine(Engine.DataPath, "Kiemola_laptimes11.xml")));
		BestTime loaded = Assert.Single(Laptimes.Load().LapTime);
		Assert.Equal(("Ann", "Kiemola", 75.25f), (loaded.UserName, loaded.TrackName, loaded.Fastest));

		// Another track name finds no saved laps, so the list is empty.
		PlayerPrefs.SetString("CurrentTrackName", "Boxi");
		Assert.Empty(Laptimes.LoadHOF().LapTime);
		PlayerPrefs.SetString("CurrentTrackName", "Kiemola");
		Assert.Equal("Ann", Assert.Single(Laptimes.LoadHOF().LapTime).UserName);
	}
}

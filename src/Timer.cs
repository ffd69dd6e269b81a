/*
 * Tracks one kart's race timing and standing. Each frame it reads the sorted kart list from
 * MainController to set a 1-based position, and derives the elapsed race time and the current lap
 * time from Time.time. The public methods advance the lap, checkpoint and waypoint counters. A lap
 * counts only once every checkpoint has been passed, except the first crossing, and the finishing
 * crossing records the finish time and calls MainController.FinishRace. The best lap is kept in
 * seconds and as an mm:ss:fff string, and can be appended to the Laptimes store that the P1 kart
 * loads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {
	public float startTime;
	public float fullTime;
	public float lapTime;
	public float bestTime;
	public float lastFLTime;
	public float finishRaceTime;
	public string bestTimeString;
	public int lapCount;
	public int waypointNumber;
	public float waypointTime;
	public int position;
    public string PlayerName;
    public List<GameObject> sortedKarts;
	public bool checkpoint;
	public int checkpointCount;
	public int checkpoints;
	Laptimes laptimes;
	public bool selected;
    public int KartNumber { get; set; }
	public bool raceStarted;
	public bool finished;
	public float points;
	public bool pointsSorted;
	// Use this for initialization
	void Start () {
		// A lap is accepted only after this many CheckpointPass calls.
		checkpoints = GameObject.Find("MainController").GetComponent<MainController>().checkpointCount.Length;
		startTime = 0;
		fullTime = 0;
		lastFLTime = 0;
		// Starting at 500 seconds lets the first completed lap that is shorter than this replace
		// it.
		bestTime = 500;
		lapCount = 0;
		checkpoint = true;
		bestTimeString = "00:00:000";
		// Only the object named P1 loads saved lap times and takes the user's name; the other
		// karts get fixed names chosen by object name.
		if (gameObject.name == "P1") {
			laptimes = Laptimes.Load ();
			PlayerName = GameObject.Find ("MainController").GetComponent<MainController>().userName;
		}
		if (gameObject.name == "P2") {
            PlayerName = "Mr. Blue";
        }
        if (gameObject.name == "P3") {
            PlayerName = "Mr. Green";
        }
        if (gameObject.name == "P4") {
            PlayerName = "Mr. Yellow";
        }
        if (gameObject.name == "P5") {
            PlayerName = "Mr. White";
        }
        if (gameObject.name == "P6") {
            PlayerName = "Mr. Purple";
        }
        if (gameObject.name == "P7") {
            PlayerName = "Mr. Orange";
        }
        if (gameObject.name == "P8") {
            PlayerName = "Mr. Grey";
        }
	}
	// Update is called once per frame
	void Update () {
        sortedKarts = GameObject.FindGameObjectWithTag("MainController").GetComponent<MainController>().GetSortedKarts();
		// Position is refreshed only while lapCount is at most MaximumLaps and the kart hasn't
		// finished, so it then stays at its last value.
		if (this.lapCount < GameObject.Find ("MainController").GetComponent<MainController>().MaximumLaps + 1 && !finished) {
			for (int i = 0; i < sortedKarts.Count; i++) {
				if (this.KartNumber == sortedKarts[i].GetComponent<Timer> ().KartNumber) {
					position = sortedKarts.IndexOf (sortedKarts [i]) + 1;
				}
			}
		}else if(this.GetComponent<Timer>().finished){
            position = position;
        }
		// Until SetRaceStart runs, startTime follows the clock and fullTime stays 0; after that,
		// startTime freezes and fullTime counts up from the start.
		if (!raceStarted) {
			startTime = Time.time;
		}
		fullTime = Time.time - startTime;
		if (lapCount >= 0) {
			lapTime = fullTime - lastFLTime;
		}
	}

	public void IncreaseLapCount(GameObject car){
		// The first crossing always counts, taking lapCount from 0 to 1. With MaximumLaps 3, the
		// crossing that makes lapCount 4 finishes the race.
		if (checkpointCount >= checkpoints || lapCount == 0) {
			lapCount++;
			waypointNumber = 0;
			checkpoint = false;
			checkpointCount = 0;
			if (GameObject.FindGameObjectWithTag("MainController").GetComponent<MainController>().MaximumLaps == lapCount - 1) {
				finishRaceTime = fullTime;
				GameObject.FindGameObjectWithTag ("MainController").GetComponent<MainController> ().FinishRace (car);
			}
		}
	}
	public void ResetLapTimer(){
		if (this.gameObject.name == "P1") {
		}
		// This must run before IncreaseLapCount on the same crossing, because that method resets
		// checkpointCount to 0 and this check would then fail. For example, a bestTime of 75.25 is
		// formatted as 01:15:250.
		if (this.selected && checkpointCount >= checkpoints) {
			if (bestTime > fullTime - lastFLTime && lapCount > 0) {
				bestTime = fullTime - lastFLTime;
				bestTimeString = string.Format ("{0:00}:{1:00}:{2:000}", (int)bestTime / 60, (int)bestTime % 60, (int)(bestTime * 1000) % 1000);
			}
			lastFLTime = fullTime;
		}
	}
	public void CheckpointPass(){
		checkpoint = true;
		checkpointCount++;
	}

	public void SaveFastestLTToFile(){

		// Fills a record with the player name, the scene name, the current time and bestTime,
		// appends it to laptimes and saves.
		WeakReference bestLapRef = new WeakReference(new BestTime());
		//To verify whether target instance is alive
		if (bestLapRef.IsAlive == true) {
			BestTime currentBest = bestLapRef.Target as BestTime;
			currentBest.UserName = PlayerName;
			currentBest.TrackName = Application.loadedLevelName;
			currentBest.LapDate = DateTime.Now;
			currentBest.Fastest = bestTime;
			laptimes.LapTime.Add(currentBest);
			laptimes.Save();
		}
	}
	public void WaypointCheck(){
		waypointNumber++;
		// Uses unscaled real time, unlike the Time.time clock used for the lap times.
		waypointTime = Time.realtimeSinceStartup;
	}
	//Getter voor de lap count.
    public int GetLapCount(){
        return lapCount;
    }
	public int GetWaypointNumber(){
		return waypointNumber;
	}
	public float GetWaypointTime(){
		return waypointTime;
	}
	public float GetFinishRaceTime(){
		return finishRaceTime;
	}
	public void SetRaceStart(){
		raceStarted = true;
	}
}

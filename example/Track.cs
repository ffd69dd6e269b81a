using System;
using System.Collections.Generic;
using UnityEngine;

// The track's part: from GO each kart drives round a circle at its tracker's speed (its own pace
// from the start; a kart whose speed is set to 0 is stuck). Crossing the finish line resets the
// lap timer and counts the lap, passing a checkpoint calls CheckpointPass, as the track's trigger
// scripts would. Each tracker's progress point and target follow its progress.
public class Track : MonoBehaviour
{
	public static readonly float[] LapSeconds = { 21, 20, 22, 23, 24, 25, 26, 27 };
	public const float Radius = 50f;
	public static readonly float Length = 2 * (float)Math.PI * Radius;
	readonly HashSet<GameObject> going = new HashSet<GameObject>();

	public static Vector3 PointAt(float lap)
	{
		double a = lap * 2 * Math.PI;
		return new Vector3((float)(Radius * Math.Sin(a)), 0, (float)(Radius * Math.Cos(a)));
	}

	void Start()
	{
		foreach (GameObject kart in GameObject.FindGameObjectsWithTag("Car"))
		{
			WaypointProgressTracker tracker = kart.GetComponent<WaypointProgressTracker>();
			tracker.progressPoint = new GameObject(kart.name + " progress point").transform;
			tracker.target = new GameObject(kart.name + " target").transform;
			tracker.progressDistance = -0.004f * int.Parse(kart.name.Substring(1)) * Length;
		}
	}

	void FixedUpdate()
	{
		foreach (GameObject kart in GameObject.FindGameObjectsWithTag("Car"))
		{
			Timer timer = kart.GetComponent<Timer>();
			WaypointProgressTracker tracker = kart.GetComponent<WaypointProgressTracker>();
			float before = tracker.progressDistance / Length;
			if (timer.raceStarted)
			{
				if (going.Add(kart)) tracker.speed = Length / LapSeconds[int.Parse(kart.name.Substring(1)) - 1];
				float after = before + tracker.speed * Time.deltaTime / Length;
				tracker.progressDistance = after * Length;
				kart.GetComponent<CarController>().Move(0.3f, tracker.speed > 0 ? 1f : 0f);
				kart.transform.position = PointAt(after);
				kart.transform.rotation = Quaternion.Euler(0, after * 360 + 90, 0);
				kart.GetComponent<Rigidbody>().velocity = (PointAt(after) - PointAt(before)) / Time.deltaTime;
				for (int i = 1; i <= 3; i++)
					if (Math.Floor(before - i * 0.25f) < Math.Floor(after - i * 0.25f)) timer.CheckpointPass();
				if (Math.Floor(before) < Math.Floor(after))
				{
					if (kart.name == "P1") Crossing();
					timer.ResetLapTimer();
					timer.IncreaseLapCount(kart);
				}
			}
			tracker.progressPoint.position = PointAt(tracker.progressDistance / Length);
			tracker.target.position = PointAt(tracker.progressDistance / Length + 0.05f);
		}
	}

	// What P1's HUD shows as it reaches the line; the ghosts are spawned here too.
	static void Crossing()
	{
		HUD hud = GameObject.Find("HUD").GetComponent<HUD>();
		Host.Print("P1 at the line, HUD: lap time " + hud.P1LapTimeText.text + ", best " + hud.P1BestTimeText.text + ", lap " + hud.P1LapText.text + "/" + hud.P1MaxLapText.text + ", pos " + hud.P1PosText.text + "/" + hud.P1RacersText.text
			+ "; P1 at " + GameObject.Find("P1").transform.position + ", camera at " + GameObject.Find("PlayerCamera").transform.position);
		GameObject.Find("Ghosts").GetComponent<JSpawnGhosts>().DoSpawn();
	}
}

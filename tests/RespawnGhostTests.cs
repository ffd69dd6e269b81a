/*
 * Tests the stuck-kart respawn, the bridge respawn and the ghost replay of recorded laps. Stuck
 * sets a kart tracker's speed and sends the kart a collision-stay with a named object, the input
 * the respawn reacts to. Shown reads whether the painted body mesh is visible, which the blinking
 * toggles.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RespawnGhostTests : GameTest
{
	static WaypointProgressTracker Stuck(GameObject kart, float speed, string on)
	{
		WaypointProgressTracker tracker = kart.GetComponent<WaypointProgressTracker>();
		tracker.speed = speed;
		Engine.Send(kart, "OnCollisionStay", new Collision(GameObject.Find(on)));
		return tracker;
	}

	static bool Shown(GameObject kart) { return kart.transform.Find("bodyP1_paint").GetComponent<MeshRenderer>().enabled; }

	[Fact]
	public void StuckKartIsPutBackOnTheTrackAfterASecondAndBlinks()
	{
		Race("CollStatus=1");
		Engine.Run(6f);
		GameObject p1 = Kart(1);
		// With CollStatus 1 a racing kart is on layer 10; without it the kart stays on layer 14.
		Assert.Equal(10, p1.layer);
		WaypointProgressTracker tracker = Stuck(p1, 0f, "SpawnTrigger");
		float progress = tracker.progressDistance;
		// The contact is repeated over the next frames so the kart stays stuck.
		for (int step = 0; step < 3; step++)
		{
			Engine.Frame();
			Stuck(p1, 0f, "SpawnTrigger");
		}
		Engine.Run(0.86f);
		Assert.True(Shown(p1));
		while (p1.layer != 14) Engine.Frame();
		// Once on layer 14 the kart sits at the tracker's progress point, with an upward speed of
		// 2 and its body hidden in a blink.
		Assert.Equal((tracker.progressPoint.position, 2f, 14, false), (p1.transform.position, p1.GetComponent<Rigidbody>().velocity.y, p1.layer, Shown(p1)));
		// Progress moves on by 0.1, so the kart restarts just ahead of where it stopped.
		Assert.Equal(progress + 0.1f, tracker.progressDistance, 3);
		Transform facing = new GameObject("facing").transform;
		facing.position = p1.transform.position;
		facing.LookAt(tracker.target);
		// The respawned kart faces the tracker's target.
		Assert.Equal(facing.rotation, p1.transform.rotation);
		Engine.Run(1f);
		Assert.True(Shown(p1));
		Engine.Run(4.1f);
		// About five seconds later it is back on layer 10 and shown, with progress unchanged.
		Assert.Equal((10, true, progress + 0.1f), (p1.layer, Shown(p1), tracker.progressDistance));
	}

	[Fact]
	public void BridgePutsTheKartAtTheBridgeRespawnAndCollisionsStayOffWithCollStatus0()
	{
		Race();
		Engine.Run(6f);
		GameObject p1 = Kart(1);
		Assert.Equal(14, p1.layer);
		WaypointProgressTracker tracker = Stuck(p1, 0f, "Bridge");
		float progress = tracker.progressDistance;
		Engine.Run(1.02f);
		// Bridge contact puts the kart at BridgeRespawn and advances progress by 0.5 instead of
		// 0.1.
		Assert.Equal((GameObject.Find("BridgeRespawn").transform.position, progress + 0.5f), (p1.transform.position, tracker.progressDistance));
		Engine.Run(6f);
		Assert.Equal(14, p1.layer);
	}

	[Fact]
	public void MovingKartIsNotReset()
	{
		Race();
		Engine.Run(6f);
		WaypointProgressTracker tracker = Stuck(Kart(2), 0.5f, "SpawnTrigger");
		float progress = tracker.progressDistance;
		Engine.Run(1.5f);
		// A kart moving at speed 0.5 stays on layer 10, gets no upward push and is not moved a
		// full step ahead.
		Assert.Equal((10, 0f), (Kart(2).layer, Kart(2).GetComponent<Rigidbody>().velocity.y));
		Assert.True(tracker.progressDistance < progress + 1f);
	}

	[Fact]
	public void EachLapAfterTheFirstIsReplayedByAGhostStepByStep()
	{
		Race();
		Timer p1 = Kart(1).GetComponent<Timer>();
		while (p1.lapCount < 2) Engine.Frame();
		JRecordRoute route = Kart(1).GetComponent<JRecordRoute>();
		JGhostCar ghost = GameObject.Find("Ghost(Clone)").GetComponent<JGhostCar>();
		// Held as an object so the replay component can still be read after the ghost is
		// destroyed, once the ghost variable compares equal to null.
		object replay = ghost;
		Engine.Frame();
		while (ghost != null)
		{
			// On each frame the ghost shows the recorded entry just before its playback index.
			Assert.Equal((route.GetHistory(ghost.playbackPos - 1).pos, route.GetHistory(ghost.playbackPos - 1).rot), (ghost.transform.position, ghost.transform.rotation));
			Engine.Frame();
		}
		// Playback stops one step past endPos.
		Assert.Equal(ghost.endPos + 1, ((JGhostCar)replay).playbackPos);
	}

	[Fact]
	public void GhostWithAnInvalidStartIsRemoved()
	{
		Race();
		Engine.Run(6f);
		JSpawnGhosts spawner = GameObject.Find("Ghosts").GetComponent<JSpawnGhosts>();
		// A start index far beyond the recording makes the spawned ghost invalid, and it is gone
		// by the next frame.
		spawner.lastSaved = 1000000;
		spawner.DoSpawn();
		Engine.Frame();
		Assert.Null(GameObject.Find("Ghost(Clone)"));
	}
}

/*
 * Replays a recorded slice of the P1 car's route as a ghost car. It starts inactive, and Activate
 * places it at startStamp, or destroys it if that stamp is invalid. FixedUpdate then feeds one
 * recorded point per physics step until endPos is passed.
 */
using UnityEngine;

public class JGhostCar : CarController {
	public JRecordRoute playback;
	public int playbackPos;
	public int endPos;
	float steer = 0.0f;
	float accel = 0.0f;

	void Awake() {
		playback = GameObject.Find("P1").GetComponent<JRecordRoute>();
		gameObject.SetActive(false);
	}
	/// <summary>
	/// endStamp is inclusive: Activate(10, 12) plays points 10, 11 and 12, and the car is destroyed
	/// when playbackPos reaches 13.
	/// </summary>
	public void Activate(int startStamp, int endStamp) {
		gameObject.SetActive(true);
		playbackPos = startStamp;
		endPos = endStamp;
		if(playback.IsValid(playbackPos)) {
			JCarPoint jCarPoint = playback.GetHistory(playbackPos);
			transform.position = jCarPoint.pos;
			transform.rotation = jCarPoint.rot;
			gameObject.SetActive(true);
		}
		else {
			Destroy(gameObject);
		}
	}

	void FixedUpdate() {
		if (playback == null) {
			return;
		}
		if (playbackPos > endPos) {
			Destroy(gameObject);
			return;
		}
		// Pose and velocity are taken from the recording before Move applies the recorded steer
		// and accel.
		JCarPoint jCarPoint = playback.GetHistory(playbackPos++);

		steer = jCarPoint.steer;
		accel = jCarPoint.accel;

		transform.position = jCarPoint.pos;
		transform.rotation = jCarPoint.rot;
		rigidbody.velocity = jCarPoint.vel;
		Move(steer, accel);
	}
}

/*
 * Turns the camera to look straight down, then each physics step eases it toward the object named
 * P1 with SmoothDamp while holding its own height.
 */
using UnityEngine;

public class OrthoSmoothFollow : MonoBehaviour {
	public GameObject target;
	Vector3 goalPos;
	private bool targetFound = true;
	public float smoothTime = 0.3f;
	private Vector3 velocity = Vector3.zero;

	// Use this for initialization
	void Start () {
		transform.rotation = Quaternion.Euler(90,0,0);
	}

	void FixedUpdate () {
		// targetFound starts true and is cleared after one lookup, so Find runs only on the first
		// physics step.
		if (targetFound) {
			target = GameObject.Find("P1");
			targetFound = false;
		}
		goalPos = target.transform.position;
		goalPos.y = transform.position.y;
		transform.position = Vector3.SmoothDamp (transform.position, goalPos, ref velocity, smoothTime);
	}
}

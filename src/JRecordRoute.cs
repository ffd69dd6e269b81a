using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Records the car's state every physics step, for ghosts to replay. Indices run from 0, and
/// GetPos is the index of the newest point.
/// </summary>
public class JRecordRoute : MonoBehaviour {
	List<JCarPoint> history = new List<JCarPoint>();
	CarController car;

	void Start () {
		car = GetComponent<CarController>();
	}

	void FixedUpdate () {
		JCarPoint point = new JCarPoint();
		point.pos = transform.position;
		point.rot = transform.rotation;
		point.vel = rigidbody.velocity;
		point.steer = car.SteerInput;
		point.accel = car.AccelInput;
		history.Add(point);
	}

	public int GetPos() {
		return history.Count - 1;
	}

	public bool IsValid(int index) {
		return index >= 0 && index < history.Count;
	}

	public JCarPoint GetHistory(int index) {
		return history[index];
	}
}

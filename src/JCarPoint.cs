using UnityEngine;

/// <summary>
/// One recorded physics step of a car.
/// </summary>
public class JCarPoint {
	public Vector3 pos;
	public Quaternion rot;
	public Vector3 vel;
	public float steer;
	public float accel;
}

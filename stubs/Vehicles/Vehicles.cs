// Stand-in for the engine's vehicle sample scripts: the fields and calls the game uses; driving itself is the host's part.
using UnityEngine;

public class CarController : MonoBehaviour
{
	public float maxTorque = 40f;
	public float maxSteerAngle = 32f;
	public bool computer;
	public bool player;
	public float SteerInput;
	public float AccelInput;

	public void Move(float steer, float accel)
	{
		SteerInput = Mathf.Clamp(steer, -1f, 1f);
		AccelInput = Mathf.Clamp(accel, -1f, 1f);
	}
}

public class CarAIControl : MonoBehaviour
{
	public float cautiousMaxDistance = 100f;
	public Transform target;
	public void SetTarget(Transform newTarget) { target = newTarget; }
}

public class CarUserControl : MonoBehaviour { }

public class CarAudio : MonoBehaviour
{
	public bool disableAudio;
}

public class CarSelfRighting : MonoBehaviour { }

public class Wheel : MonoBehaviour { }

public class WaypointProgressTracker : MonoBehaviour
{
	public float progressDistance;
	public float speed;
	public Transform progressPoint;
	public Transform target;
}

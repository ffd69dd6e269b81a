/*
 * Puts an object back on its track when it rests against a SpawnTrigger or Bridge collider with
 * tracked speed under 0.5. After a second it advances the tracker, lifts the object to a respawn
 * point facing onward, then blinks its paint meshes on layer 14. Layer 10 comes back only when the
 * saved CollStatus is 1.
 */
using UnityEngine;
using System.Collections;

public class RespawnPlayer : MonoBehaviour {

	public GameObject Blink;
	public MeshRenderer[] Blinks;

	public WaypointProgressTracker ProgressTrack;
	public bool IgnoreColl;
	private bool Bridge;
	private int CollStatus;
	private bool ResetPending;

	public float LiftValue = 2f;
	
	// Use this for initialization
	void Start () {
		// GetInt returns 0 for a missing key, so an unset CollStatus acts like 0.
		CollStatus = PlayerPrefs.GetInt("CollStatus");

	
		// With CollStatus 0, P1 starts on layer 14 and stays there, because Blinking restores
		// layer 10 only for CollStatus 1.
		if (CollStatus == 0 && name == "P1") {
			IgnoreColl = true;
			gameObject.layer = 14;
			foreach (Transform child in transform)
				child.gameObject.layer = 14;

		}


		ProgressTrack = GetComponent<WaypointProgressTracker> ();
		// The paint object is looked up by name, so an object named P1 needs a "bodyP1_paint"
		// object present when Start runs.
		Blink = GameObject.Find ("body" + transform.name + "_paint");
		Blinks = Blink.GetComponentsInChildren<MeshRenderer>();
		if(GameObject.Find ("bridge"))
			Bridge = true;
	}

	/// <summary>
	/// Runs as a coroutine each physics step of contact; while one reset waits out its second, the
	/// later steps queue none.
	/// </summary>
	IEnumerator OnCollisionStay(Collision collision){
		if (ResetPending)
			yield break;
		if (collision.gameObject.tag == "SpawnTrigger" && ProgressTrack.speed < 0.5f ) {
			ResetPending = true;
			yield return new WaitForSeconds(1);
			Reset();
			ResetPending = false;
			
		} else if (collision.gameObject.tag == "Bridge" && ProgressTrack.speed < 0.5f) {
			ResetPending = true;
			yield return new WaitForSeconds(1);
			ResetBridge();			
			ResetPending = false;
		}
	}
	
	public void Reset(){
		IgnoreColl = true;
		// The tracker's progress distance moves ahead by 0.1 here and by 0.5 in ResetBridge,
		// before the position is read from progressPoint.
		ProgressTrack.progressDistance += 0.1f;		
		// An upward velocity of LiftValue, 2 by default, with spin cleared, pops the object up at
		// its new spot.
		rigidbody.velocity = new Vector3(0, LiftValue, 0);
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.transform.position=ProgressTrack.progressPoint.position;
		rigidbody.transform.LookAt(ProgressTrack.target.transform);
		StartCoroutine(Blinking());
	}
	
	public void ResetBridge(){
		IgnoreColl = true;
		ProgressTrack.progressDistance += 0.5f;		
		rigidbody.velocity = new Vector3(0, LiftValue, 0);
		rigidbody.angularVelocity = Vector3.zero;
		// The bridge respawn uses fixed scene objects found by name instead of the tracker's
		// progress point.
		rigidbody.transform.position = GameObject.Find("BridgeRespawn").transform.position;
		rigidbody.transform.LookAt(GameObject.Find("BridgeRespawnPoint").transform);
		StartCoroutine(Blinking());
	}

	void BlinkOn(){
		foreach(MeshRenderer part in Blinks)
			part.renderer.enabled=true;
	}
	
	void BlinkOff(){
		foreach(MeshRenderer part in Blinks)
			part.renderer.enabled=false;
	}

	
	IEnumerator Blinking(){
		// The sequence is off, on, off, on, off, on with one second between each, so about five
		// seconds on layer 14.
		if (IgnoreColl) {
			gameObject.layer = 14;
			// foreach over a transform visits only direct children, so deeper descendants keep
			// their layer.
			foreach (Transform child in transform)
				child.gameObject.layer = 14;
		
			BlinkOff ();
			yield return new WaitForSeconds(1f);
			BlinkOn ();
			yield return new WaitForSeconds(1f);
			BlinkOff ();
			yield return new WaitForSeconds(1f);
			BlinkOn ();
			yield return new WaitForSeconds(1f);
			BlinkOff ();
			yield return new WaitForSeconds(1f);
			BlinkOn ();

			if (CollStatus == 1) {
				gameObject.layer = 10;
				foreach (Transform child in transform)
					child.gameObject.layer = 10;
				IgnoreColl = false;
			}
		}
	}
	
}

/*
 * Spawns a ghost car for each interval between successive DoSpawn calls, using positions read from
 * P1's JRecordRoute.
 */
using UnityEngine;

public class JSpawnGhosts : MonoBehaviour {
	public JGhostCar original;
	public JRecordRoute record;
	public int lastSaved = -1;
	// Use this for initialization
	void Start () {
		record = GameObject.Find("P1").GetComponent<JRecordRoute>();
	}

	private void Spawn(int startStamp, int endStamp) {
		JGhostCar ghost = (JGhostCar) Instantiate(original);
		ghost.Activate(startStamp, endStamp);
		Debug.Log("recording length: " + (endStamp - startStamp));
	}
	public void DoSpawn() {
		int i = record.GetPos();
		// The first call only stores the position, and each later call replays from the previous
		// stored position to the current one.
		if(lastSaved >= 0) {
			this.Spawn(lastSaved, i);
		}
		lastSaved = i;
	}
}

using UnityEngine;

/// <summary>
/// Removes any stored "init" key when this starts. A missing key is left alone.
/// </summary>
public class InitStore : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(PlayerPrefs.HasKey("init")) {
			PlayerPrefs.DeleteKey("init");
		}
	}
	
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Fetches the online top 10 of the loaded track from the score server and shows it in the top-10
/// menu. A failed request leaves the list empty.
/// </summary>
public class HSController : MonoBehaviour {
	public string topScoresURL;
	public tk2dTextMesh Top10List;

	public void Get10() {
		StartCoroutine(GetScores());
	}

	IEnumerator GetScores() {
		Top10List.text = "";
		WWW w = new WWW(topScoresURL + Application.loadedLevelName + ".txt");
		yield return w;
		if (w.error != null) {
			Debug.Log("There was an error getting the top 10: " + w.error);
		}
		else {
			Top10List.text = w.text;
		}
		Top10List.Commit();
	}
}

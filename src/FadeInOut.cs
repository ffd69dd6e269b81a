using UnityEngine;

/// <summary>
/// Fades the scene in from black at start. Once fadeOut is set it fades out, then loads
/// NextScene. Real time is used, so a paused game fades as well.
/// </summary>
public class FadeInOut : MonoBehaviour {
	public string NextScene;
	public bool fadeOut;
	public tk2dSlicedSprite Curtain;
	public float fadeSpeed = 1f;
	float alpha = 1f;

	void Update () {
		alpha = Mathf.Clamp(alpha + (fadeOut ? 1f : -1f) * Time.unscaledDeltaTime * fadeSpeed, 0f, 1f);
		Curtain.color = new Color(0, 0, 0, alpha);
		if (fadeOut && alpha >= 1f) {
			fadeOut = false;
			Application.LoadLevel(NextScene);
		}
	}
}

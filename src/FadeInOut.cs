using UnityEngine;

/// <summary>
/// Fades the screen out once fadeOut is set, then loads NextScene. Real time is used, so a paused
/// game fades as well.
/// </summary>
public class FadeInOut : MonoBehaviour {
	public string NextScene;
	public bool fadeOut;
	public tk2dSlicedSprite Curtain;
	public float fadeSpeed = 1f;

	void Update () {
		if (fadeOut) {
			Color c = Curtain.color;
			c.a = Mathf.Clamp(c.a + Time.unscaledDeltaTime * fadeSpeed, 0f, 1f);
			Curtain.color = c;
			if (c.a >= 1f) {
				fadeOut = false;
				Application.LoadLevel(NextScene);
			}
		}
	}
}

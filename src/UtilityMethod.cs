using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Fades for menu sprites and texts. Menus open while the game is paused, so the fades run on
/// real time; speed is alpha per second.
/// </summary>
public static class UtilityMethod {
	public static IEnumerator fadeIn(tk2dSlicedSprite sprite, float speed) {
		return fade(c => sprite.color = c, sprite.color, 0f, 1f, speed);
	}

	public static IEnumerator fadeIn(tk2dTextMesh text, float speed) {
		return fade(c => text.color = c, text.color, 0f, 1f, speed);
	}

	public static IEnumerator fadeOut(tk2dTextMesh text, float speed) {
		return fade(c => text.color = c, text.color, 1f, 0f, speed);
	}

	static IEnumerator fade(Action<Color> setColor, Color c, float from, float to, float speed) {
		for (float t = 0f; t < 1f; t += Time.unscaledDeltaTime * speed) {
			c.a = Mathf.Lerp(from, to, t);
			setColor(c);
			yield return null;
		}
		c.a = to;
		setColor(c);
	}
}

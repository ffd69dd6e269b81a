using UnityEngine;
using System.Collections;

/// <summary>
/// Fades for menu sprites and texts. Menus open while the game is paused, so the fades run on
/// real time; speed is alpha per second.
/// </summary>
public static class UtilityMethod {
	public static IEnumerator fadeIn(tk2dSlicedSprite sprite, float speed) {
		Color c = sprite.color;
		for (c.a = 0f; c.a < 1f; c.a += Time.unscaledDeltaTime * speed) {
			sprite.color = c;
			yield return null;
		}
		c.a = 1f;
		sprite.color = c;
	}

	public static IEnumerator fadeIn(tk2dTextMesh text, float speed) {
		Color c = text.color;
		for (c.a = 0f; c.a < 1f; c.a += Time.unscaledDeltaTime * speed) {
			text.color = c;
			yield return null;
		}
		c.a = 1f;
		text.color = c;
	}

	public static IEnumerator fadeOut(tk2dTextMesh text, float speed) {
		Color c = text.color;
		for (c.a = 1f; c.a > 0f; c.a -= Time.unscaledDeltaTime * speed) {
			text.color = c;
			yield return null;
		}
		c.a = 0f;
		text.color = c;
	}
}

// Stand-in for the 2D UI toolkit (tk2d): text meshes, sprites, UI items, layouts and camera, with the members the game calls.
using System;
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text;
	public Color color = new Color(1, 1, 1, 1);
	public Color color2 = new Color(1, 1, 1, 1);
	// Nothing is drawn here, so there is no mesh to rebuild.
	public void Commit() { }
}

public class tk2dSpriteCollectionData : MonoBehaviour { }

public class tk2dSlicedSprite : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
	public tk2dSpriteCollectionData Collection;
	public string spriteName;

	/// <summary>
	/// Only stores both values, for any name; the toolkit's sprite looks the name up in the
	/// collection and rebuilds its mesh.
	/// </summary>
	public void SetSprite(tk2dSpriteCollectionData collection, string name)
	{
		Collection = collection;
		spriteName = name;
	}
}

[RequireComponent(typeof(Collider))]
public class tk2dUIItem : MonoBehaviour
{
	public event Action<tk2dUIItem> OnClickUIItem;
	public bool IsPressed;

	public void SimulateClick()
	{
		if (OnClickUIItem != null) OnClickUIItem(this);
	}

	public void Release() { IsPressed = false; }
}

public class tk2dUIToggleButton : MonoBehaviour
{
	public bool IsOn;
}

public class tk2dUIProgressBar : MonoBehaviour
{
	public float Value;
}

public class tk2dUIScrollbar : MonoBehaviour
{
	public float Value;
	public float percent { get { return Value; } }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	public GameObject contentContainer;
	public float ContentLength;
}

public class tk2dUILayout : MonoBehaviour
{
	public Vector3 bMin, bMax;
	public Vector3 GetMinBounds() { return bMin; }
	public Vector3 GetMaxBounds() { return bMax; }
}

public class tk2dUIBaseDemoController : MonoBehaviour
{
	protected void DoSetActive(Transform t, bool active) { t.gameObject.SetActive(active); }
}

public class tk2dCamera : MonoBehaviour
{
	public float ZoomFactor = 1f;
}

public class tk2dCameraAnchor : MonoBehaviour
{
	public Vector2 AnchorOffsetPixels;
}

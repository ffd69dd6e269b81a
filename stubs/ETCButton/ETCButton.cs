// Stand-in for the touch-button kit's on-screen button.
using UnityEngine;

public class ETCButton : MonoBehaviour
{
	public Color normalColor = new Color(1, 1, 1, 1);
}

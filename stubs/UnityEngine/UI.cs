// Stand-in for the engine's UI package (UnityEngine.UI Image and Text).
namespace UnityEngine
{
	public class RectTransform
	{
		public Vector3 anchoredPosition3D;
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		RectTransform rect;
		public Color color = new Color(1, 1, 1, 1);
		public RectTransform rectTransform { get { return rect ?? (rect = new RectTransform()); } }
	}

	public class Text : MonoBehaviour
	{
		public string text;
	}
}

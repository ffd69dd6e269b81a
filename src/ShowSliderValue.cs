/*
 * Shows a slider value as a whole percentage on the attached Text, so 0.456 becomes 46%.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ShowSliderValue : MonoBehaviour
{
	public void UpdateLabel(float value)
    {
		var text = GetComponent<Text>() ;
	
		if (text != null)
			text.text = Mathf.RoundToInt(value*100) + "%";
    }
}

/*
 * Eases the value label's local x toward 1.8 below half and toward 0.906 above half. Unscaled time
 * keeps it moving while timeScale is zero, and at exactly 0.5 it does not move.
 */
using UnityEngine;

public class SliderValuePosition : MonoBehaviour {


public tk2dUIScrollbar ScrollBar;
public GameObject SliderValueText;


	// Update is called once per frame
	void Update () {
		if (ScrollBar.percent < 0.50f) 
			SliderValueText.transform.localPosition = new Vector3 (Mathf.Lerp (SliderValueText.transform.localPosition.x, 1.8f, Time.unscaledDeltaTime / 0.8f), -0.146f, 7.896f);
		else if (ScrollBar.percent > 0.50f)
			SliderValueText.transform.localPosition = new Vector3 (Mathf.Lerp (SliderValueText.transform.localPosition.x, 0.906f, Time.unscaledDeltaTime / 0.8f), -0.146f, 7.896f);
	}
}

using UnityEngine;

/// <summary>
/// Shows, hides and sizes the on-screen driving buttons. Buttons is on when the steering type is
/// BUTTONS; Small and Normal follow the button-size setting.
/// </summary>
public class Controls : MonoBehaviour {
	public bool Buttons;
	public bool Small;
	public bool Normal;
	public ETCButton BtnReset;
	public GameObject Throttle;
	public GameObject Brake;
	public GameObject Left;
	public GameObject Right;
	public GameObject Reset;

	public void ShowReset() {
		Reset.SetActive(true);
	}

	public void ShowButtons() {
		Throttle.SetActive(true);
		Brake.SetActive(true);
		Left.SetActive(true);
		Right.SetActive(true);
	}

	/// <summary>
	/// Shows the steering buttons at the size the throttle has now.
	/// </summary>
	public void SetButtons() {
		ShowButtons();
		Left.transform.localScale = Throttle.transform.localScale;
		Right.transform.localScale = Throttle.transform.localScale;
	}

	public void HideAll() {
		Throttle.SetActive(false);
		Brake.SetActive(false);
		Left.SetActive(false);
		Right.SetActive(false);
		Reset.SetActive(false);
	}
}

using UnityEngine;

/// <summary>
/// Shows and hides the on-screen driving buttons. Reset, Throttle and Brake serve every steering
/// type; Left and Right only the BUTTONS type, which Buttons is on for. Small and Normal follow
/// the button-size setting.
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

	void Awake () {
		Normal = PlayerPrefs.GetString("ButtonSize") == "Normal";
		Small = PlayerPrefs.GetString("ButtonSize") == "Large";
	}

	public void ShowReset() {
		Reset.SetActive(true);
		Throttle.SetActive(true);
		Brake.SetActive(true);
	}

	public void ShowButtons() {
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

using UnityEngine;

/// <summary>
/// State of the 2D main menu; MainMenuOn is true while the main menu page is shown.
/// </summary>
public class TwoDMenuControl : MonoBehaviour {
	public bool MainMenuOn;
}

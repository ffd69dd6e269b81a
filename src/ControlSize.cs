/*
 * Reads the player's saved control preferences (steering type, control layout, screen view and
 * button size) from PlayerPrefs and arranges the on-screen driving controls to match. Awake turns
 * the stored strings into boolean flags. Start finds the UI objects by name and then runs
 * SetLayouts before SetPositions. SetLayouts chooses between steering wheel, joystick and
 * left/right buttons, and SetPositions places and scales the buttons for the chosen size, layout
 * and view. Update reruns both steps every frame while MainController reports SettingsOn.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ControlSize : MonoBehaviour {
	/// <summary>
	/// Never assigned, so it stays 0 and every NewScale gets a z component of 0.
	/// </summary>
	float z;
    public Image steeringWheel;
    public bool swOn;
    public GameObject joystickParent;
    public Image joystick;
    public bool joystickOn;

    public GameObject Throttle; 
	public GameObject Brake;
	public GameObject Left;
	public GameObject Right;
	public GameObject Reset;
	public bool Medium;
	public bool Large;
	public Vector3 NewScale;
	public bool Layout1;
	public bool Layout2;
	public bool Single;
	public bool Follow;
    public string Layout = string.Empty;

    /// <summary>
    /// Base button scale. Medium with Follow uses it unchanged, and the other cases multiply x and
    /// y by 1.3, 1.5 or 1.9; for Large with Single that gives about (33.107, 23.355, 0).
    /// </summary>
    float x = 17.42471f;
	float  y =12.29199f;

	void Awake(){
        // If SteeringType is neither "STEERING" nor "JOYSTICK", both flags end up false and the
        // left/right buttons are used instead.
        if (PlayerPrefs.GetString ("SteeringType") == "STEERING") {
            swOn = true;
        } else
            swOn = false;
        if (PlayerPrefs.GetString("SteeringType") == "JOYSTICK") {
            joystickOn = true;
        } else
            joystickOn = false;
        Layout = PlayerPrefs.GetString ("ControlLayout");
		// The view, layout and size flags are assigned only when the stored string matches a known
		// value; otherwise they keep their Inspector values.
		if(PlayerPrefs.GetString("ScreenView") == "Single"){
			Single = true;
			Follow = false;
		}
		if(PlayerPrefs.GetString("ScreenView") == "Follow"){
			Single = false;
			Follow = true;
		}

		if (Layout == "Layout1") {
			Layout1 = true;
			Layout2 = false;
		} else if(Layout == "Layout2") {
			Layout2 = true;
			Layout1 = false;
		}
        // The stored value "Normal" maps to the Medium flag.
        if (PlayerPrefs.GetString("ButtonSize") == "Normal")
        {
            Medium = true;
            Large = false;
        }
        if (PlayerPrefs.GetString("ButtonSize") == "Large")
        {

            Large = true;
            Medium = false;
        }
    }

    // Use this for initialization
    void Start()
    {
        // GameObject.Find only returns active objects, so these references are cached here before
        // SetLayouts can deactivate any of them, such as the joystick parent. Later calls from
        // Update rely on the cache.
        Throttle = GameObject.Find("Throttle");
        Brake = GameObject.Find("Brake");
        Left = GameObject.Find("Left");
        Right = GameObject.Find("Right");
        Reset = GameObject.Find("Reset");
        steeringWheel = GameObject.Find("Steer").GetComponent<Image>();
        joystick = GameObject.Find("Joystick").GetComponent<Image>();
        joystickParent = GameObject.Find("Joystick");



        // SetLayouts runs first because SetPositions only moves Left and Right when the wheel is
        // off.
        SetLayouts();
        SetPositions();

    }

    /// <summary>
    /// When Layout is neither "Layout1" nor "Layout2", nothing is changed. The joystick block runs
    /// after the steering block, so Left and Right stay visible only when neither the wheel nor the
    /// joystick is on.
    /// </summary>
    void SetLayouts(){

        if(Layout == "Layout1"){
            if (swOn) { 
            steeringWheel.rectTransform.anchoredPosition3D = new Vector3(170, -250, 0);
			Left.SetActive (false);
			Right.SetActive (false);
            }
            else
            {
           
                // Only the Image is disabled; the wheel's GameObject stays active.
                steeringWheel.enabled = false;
                Left.SetActive(true);
                Right.SetActive(true);
            }
            if (joystickOn) { 
            joystick.rectTransform.anchoredPosition3D= new Vector3 (252,110, 0);
			Left.SetActive (false);
			Right.SetActive (false);
            }
            else
            {
                joystickParent.SetActive(false);
                // Restores the visibility the steering block chose instead of forcing the buttons
                // on.
                Left.SetActive(!swOn);
                Right.SetActive(!swOn);
            }
        }
        else if(Layout == "Layout2"){
            if (swOn)
            {
                // Layout2 negates Layout1's x coordinates to put the wheel and joystick on the
                // opposite side.
                steeringWheel.rectTransform.anchoredPosition3D = new Vector3(-170, -250, 0);
                Left.SetActive(false);
                Right.SetActive(false);
            }
            else
            {
                steeringWheel.enabled = false;
                Left.SetActive(true);
                Right.SetActive(true);
            }
            if (joystickOn) { 
            joystick.rectTransform.anchoredPosition3D= new Vector3 (-252,110, 0);
			Left.SetActive (false);
			Right.SetActive (false);
            }
            else
            {
                joystickParent.SetActive(false);
                Left.SetActive(!swOn);
                Right.SetActive(!swOn);
            }
        }
       

    }

	/// <summary>
	/// Two if/else chains run in turn, one for each layout, and each branch is picked by size,
	/// layout and view together. If no branch matches, NewScale keeps its previous value.
	/// </summary>
	void SetPositions(){
		if (Medium && Layout1 && Single ) {
			NewScale = new Vector3 (x*1.3f,y*1.3f,z);
			Throttle.transform.localPosition = new Vector3 (-105, -34, 11.3f);
			Brake.transform.localPosition = new Vector3 (-105, -55, 11.3f);
			Reset.transform.localPosition = new Vector3 (105, -53, 11.3f);
            if (!swOn)
            {
                Left.transform.localPosition = new Vector3(78, -55, 11.3f);
                Right.transform.localPosition = new Vector3(105, -55, 11.3f);
            }
        } else if(Medium && Layout1 && Follow) {
			NewScale = new Vector3 (x,y,z);
			Throttle.transform.localPosition = new Vector3 (-69, -17, 11.3f);
			Brake.transform.localPosition = new Vector3 (-69, -33, 11.3f);
			Reset.transform.localPosition = new Vector3 (69, -53, 11.3f);
            if (!swOn)
            {
                Left.transform.localPosition = new Vector3(46, -33, 11.3f);
                Right.transform.localPosition = new Vector3(69, -33, 11.3f);
            }
        } else if (Large && Layout1 && Single) {
			NewScale = new Vector3 (x*1.9f,y*1.9f,z);
			Throttle.transform.localPosition = new Vector3 (-100, -20, 11.3f);
			Brake.transform.localPosition = new Vector3 (-100, -47, 11.3f);
			Reset.transform.localPosition = new Vector3 (100, -103, 11.3f);
            if (!swOn)
            {
                Left.transform.localPosition = new Vector3(60, -47, 11.3f);
                Right.transform.localPosition = new Vector3(100, -47, 11.3f);
            }
        } else if (Large && Layout1 && Follow) {
			NewScale = new Vector3 (x*1.5f, y*1.5f,z);
			Throttle.transform.localPosition = new Vector3 (-64.4f, -6.3f, 11.3f);
			Brake.transform.localPosition = new Vector3 (-64.4f, -29, 11.3f);
			Reset.transform.localPosition = new Vector3 (64.4f, -90, 11.3f);
            if (!swOn)
            {
                Left.transform.localPosition = new Vector3(31.4f, -29, 11.3f);
                Right.transform.localPosition = new Vector3(64.4f, -29, 11.3f);
            }
        }

		// Mirrors the Layout1 values: Throttle moves from -105 to 105, and Left and Right swap
		// their x values (-105 and -78) so that Left still sits to the left of Right.
		if (Medium && Layout2 && Single) {
			NewScale = new Vector3 (x*1.3f,y*1.3f,z);
			Throttle.transform.localPosition = new Vector3 (105, -34, 11.3f);
			Brake.transform.localPosition = new Vector3 (105, -55, 11.3f);
			Reset.transform.localPosition = new Vector3 (-105, -53, 11.3f);
            if (!swOn)
            {
                Left.transform.localPosition = new Vector3(-105, -55, 11.3f);
                Right.transform.localPosition = new Vector3(-78, -55, 11.3f);
            }
        } else if (Medium && Layout2 && Follow) {
 			NewScale = new Vector3 (x,y,z);
			Throttle.transform.localPosition = new Vector3 (69, -17, 11.3f);
			Brake.transform.localPosition = new Vector3 (69, -33, 11.3f);
            Reset.transform.localPosition = new Vector3 (-69, -53, 11.3f);
			if (!swOn)
			{
				Left.transform.localPosition = new Vector3 (-69, -33, 11.3f);
				Right.transform.localPosition = new Vector3 (-46, -33, 11.3f);
			}
		} else if (Large && Layout2 && Single) {
			NewScale = new Vector3 (x*1.9f,y*1.9f,z);
			Throttle.transform.localPosition = new Vector3 (100, -20, 11.3f);
			Brake.transform.localPosition = new Vector3 (100, -47, 11.3f);
			Reset.transform.localPosition = new Vector3 (-100, -103, 11.3f);
            if (!swOn)
            {
                Left.transform.localPosition = new Vector3(-100, -47, 11.3f);
                Right.transform.localPosition = new Vector3(-60, -47, 11.3f);
            }
        } else if (Large && Layout2 && Follow) {
			NewScale = new Vector3 (x*1.5f, y*1.5f,z);
			Throttle.transform.localPosition = new Vector3 (64.4f, -6.3f, 11.3f);
			Brake.transform.localPosition = new Vector3 (64.4f, -29, 11.3f);
			Reset.transform.localPosition = new Vector3 (-64.4f, -90, 11.3f);
            if (!swOn)
            {
                Left.transform.localPosition = new Vector3(-64.4f, -29, 11.3f);
                Right.transform.localPosition = new Vector3(-31.4f, -29, 11.3f);
            }
        }

        // The scale is applied after positioning, and Left and Right are scaled only when the
        // wheel is off.
        Throttle.transform.localScale = NewScale;
		Brake.transform.localScale = NewScale;
		if(!swOn){
			Left.transform.localScale = NewScale;
			Right.transform.localScale = NewScale;
		}
		Reset.transform.localScale = NewScale;

	}

    // Update is called once per frame
    void Update()
    {
        // MainController is looked up by name on every frame. Preferences are read only in Awake,
        // so these calls reapply the current field values, and a change shows up here only when
        // the public fields change.
        if (GameObject.Find("MainController").GetComponent<MainController>().SettingsOn)
        {
            SetLayouts();
            SetPositions();
        }
    }
}

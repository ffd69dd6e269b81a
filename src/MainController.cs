/*
 * Runs one race of a multi-track season and keeps the season state in PlayerPrefs between scenes.
 * Awake reads the saved view, audio, control and season settings and sets up the camera and HUD.
 * Start removes unused player karts, finds the next track in the saved track list, caches menu
 * sprites for fading and starts the once-per-second StartRace countdown, which hands karts their
 * controls at zero. Each frame Update ranks karts and calls Finished2, which awards places in the
 * order the public FinishRace appended cars to finishedKarts. Clicked handles every menu button:
 * pause, settings, next race, saving the season and the final standings.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class MainController : MonoBehaviour 
{
	/// <summary>
	/// Screen view flags. Awake sets them from the "ScreenView" preference, the screen view buttons
	/// flip them, and the Save button reads them back to decide which value to store.
	/// </summary>
	public bool Single;
	public bool Follow = true;
	/// <summary>
	/// Holds "Layout1" or "Layout2". Update sets it from the layout toggles while settings are
	/// open, and Save stores it under "ControlLayout".
	/// </summary>
	public string Layout = string.Empty;
	public tk2dSpriteCollectionData guiCollection;
	public GameObject Layout1OFF;
	public GameObject Layout1ON;
	public GameObject Layout2OFF;
	public GameObject Layout2ON;
	public GameObject NotifyPopUp;
	public tk2dTextMesh NotifyText;
	public tk2dTextMesh NotifyText2;
	public tk2dSlicedSprite NotifyTextBG;
	public tk2dUIItem NotifyOkButton;
	public GameObject TouchBlocker;
	public tk2dUIItem OnlineTop10Button;
	public tk2dTextMesh OnlineTop10Text;
	public tk2dSlicedSprite OnlineTop10Sprite;
	public tk2dUIItem OnlineTop10BackButton;
	public GameObject OnlineTop10Menu;
	public tk2dSlicedSprite[] onlineTop10MenuObjects;
	public tk2dTextMesh[] onlineTop10MenuTextObjects;
	private FadeInOut fade;
	private Controls controls;
	public GameObject P1;
	public GameObject P2;
	public GameObject P3;
	public GameObject P4;
	public GameObject P5; 
	public GameObject P6;
	public GameObject P7;
	public GameObject P8;
	/// <summary>
	/// Player count as text, "1" to "8". SetPlayers, SetStandings and the final results button
	/// compare it as a string, so any other value matches none of their branches.
	/// </summary>
	public string PlayerCount;
	/// <summary>
	/// Season point totals as loaded from PlayerPrefs in SetPlayers. SaveSeason copies them into
	/// the Saved* keys; the exit button reloads them first.
	/// </summary>
	public float P1Points;
	public float P2Points;
	public float P3Points;
	public float P4Points;
	public float P5Points;
	public float P6Points;
	public float P7Points;
	public float P8Points;
	public string First;
	public string Second;
	public string Third;
	public string Fourth;
	public string Fifth;
	public string Sixth;
	public string Seventh;
	public string Eight;
	/// <summary>
	/// New season total for whichever kart finished first: its saved points plus the first-place
	/// award of 14. Pos2Tot to Pos8Tot do the same for later places.
	/// </summary>
	public float Pos1Tot;
	public tk2dTextMesh Pos1Total;
	public float Pos2Tot;
	public tk2dTextMesh Pos2Total;
	public float Pos3Tot;
	public tk2dTextMesh Pos3Total;
	public float Pos4Tot;
	public tk2dTextMesh Pos4Total;
	public float Pos5Tot;
	public tk2dTextMesh Pos5Total;
	public float Pos6Tot;
	public tk2dTextMesh Pos6Total;
	public float Pos7Tot;
	public tk2dTextMesh Pos7Total;
	public float Pos8Tot;
	public tk2dTextMesh Pos8Total;
	/// <summary>
	/// Every object tagged "Car". StartRace refills this on each countdown tick, and Update ranks
	/// it every frame.
	/// </summary>
	public GameObject[] Karts;
	public GameObject HUD;
	public tk2dTextMesh Counter;
	public GameObject PlayerHUD;
	public bool ExitOn;
	public GameObject ExitMenu;
	public tk2dUIItem YesButton;
	public tk2dUIItem NoButton;
	public tk2dUIItem SettingsButton;
	public tk2dUIItem RestartButton;
	public bool SettingsOn;
	public GameObject SettingsMenu;
	public tk2dUIItem SaveButton;
	public tk2dUIItem SettingsExitButton;
	public tk2dUIItem SettingsResumeButton;
	public float volume;
	public tk2dTextMesh VolumeText;
	public tk2dUIProgressBar VolumeBar;
	public tk2dUIScrollbar VolumeValue;
	public tk2dSlicedSprite transPreview;
	public float transparency;
	public tk2dTextMesh TransparencyText;
	public tk2dUIProgressBar TransparencyBar;
	public tk2dUIScrollbar TransparencyValue;
	public float sensitive;
	public tk2dTextMesh SensitiveText;
	public tk2dUIProgressBar SensitiveBar;
	public tk2dUIScrollbar SensitiveValue;
	public float maxSpeedSensitive;
	public tk2dTextMesh MaxSpeedSensitiveText;
	public tk2dUIProgressBar MaxSpeedSensitiveBar;
	public tk2dUIScrollbar MaxSpeedSensitiveValue;
	public tk2dUIToggleButton LayoutToggle1;
	public tk2dUIToggleButton LayoutToggle2;
	public tk2dTextMesh ButtonSizeText;
	public tk2dUIItem IncButtonSize;
	public tk2dUIItem DecButtonSize;
	public tk2dTextMesh ScreenViewText;
	public tk2dUIItem IncScreenView;
	public tk2dUIItem DecScreenView;
	/// <summary>
	/// Guards for the HUD shift in the screen view buttons. The scale and position changes there
	/// are added or subtracted, so without these flags a second press of the same button would
	/// shift the lap time again.
	/// </summary>
	private bool IncScr = true;
	private bool DecScr = true;
	public tk2dTextMesh SteeringTypeText;
	public tk2dUIItem IncSteeringType;
	public tk2dUIItem DecSteeringType;
	public GameObject NextRaceMenu;
	public tk2dUIItem NextRaceButton;
	public tk2dUIItem NextRaceButtonDisabled;
	public tk2dUIItem ExitButton;
	public tk2dUIItem BackToButton;
	public tk2dUIItem FinalResultsButton;
	public tk2dUIItem FinalResultsButtonDisabled;
	public GameObject ResultsMenu;
	public tk2dTextMesh FirstPoints;
	public tk2dTextMesh FirstPosName;
	public tk2dTextMesh SecondPoints;
	public tk2dTextMesh SecondPosName;
	public tk2dTextMesh ThirdPoints;
	public tk2dTextMesh ThirdPosName;
	public tk2dTextMesh FourthPoints;
	public tk2dTextMesh FourthPosName;
	public tk2dTextMesh FifthPoints;
	public tk2dTextMesh FifthPosName;
	public tk2dTextMesh SixthPoints;
	public tk2dTextMesh SixthPosName;
	public tk2dTextMesh SeventhPoints;
	public tk2dTextMesh SeventhPosName;
	public tk2dTextMesh EightPoints;
	public tk2dTextMesh EightPosName;
	public GameObject FirstPosObject;
	public GameObject SecondPosObject;
	public GameObject ThirdPosObject;
	public GameObject FourthPosObject;
	public GameObject FifthPosObject;
	public GameObject SixthPosObject;
	public GameObject SeventhPosObject;
	public GameObject EightPosObject;
	/// <summary>
	/// True when this track is the last in the season's track list; Start sets it.
	/// </summary>
	public bool RacesDone;
	public tk2dTextMesh FirstTime;
	public tk2dTextMesh FirstName;
	public tk2dTextMesh SecondTime;
	public tk2dTextMesh SecondName;
	public tk2dTextMesh ThirdTime;
	public tk2dTextMesh ThirdName;
	public tk2dTextMesh FourthTime;
	public tk2dTextMesh FourthName;
	public tk2dTextMesh FifthTime;
	public tk2dTextMesh FifthName;
	public tk2dTextMesh SixthTime;
	public tk2dTextMesh SixthName;
	public tk2dTextMesh SeventhTime;
	public tk2dTextMesh SeventhName;
	public tk2dTextMesh EightTime;
	public tk2dTextMesh EightName;
	public tk2dTextMesh FastestName;
	public tk2dTextMesh FastestTime;
	public GameObject FirstObject; 
	public GameObject SecondObject; 
	public GameObject ThirdObject; 
	public GameObject FourthObject; 
	public GameObject FifthObject;
	public GameObject SixthObject; 
	public GameObject SeventhObject; 
	public GameObject EightObject;
	public string FirstFinishedTime;
	public string SecondFinishedTime;
	public string ThirdFinishedTime;
	public string FourthFinishedTime;
	public string FifthFinishedTime;
	public string SixthFinishedTime;
	public string SeventhFinishedTime;
	public string EightFinishedTime;
	public AudioSource GetReadySound;
	public AudioSource CountSound;
	public AudioSource GoSound;
	public AudioSource EndRace;
	/// <summary>
	/// PauseGame stores the timeScale field here, not the live Time.timeScale, so resuming returns
	/// to that configured speed.
	/// </summary>
	private float savedTimeScale;
	/// <summary>
	/// Replaced in Awake by the saved lap count.
	/// </summary>
	public int MaximumLaps = 5;
	/// <summary>
	/// Countdown value, lowered by one on each StartRace tick. From 5 the ticks read 4 ("GET
	/// READY!!"), 3, 2, 1 and then 0 ("GO!!"), when control is enabled.
	/// </summary>
	public float Seconds = 5.0f;
	/// <summary>
	/// Seconds left on the post-finish counter. EndCounter lowers it by one per call, so starting
	/// from 11 it shows 10 down to 0 over eleven calls and then stops.
	/// </summary>
	public float EndSeconds = 11.0f;
	/// <summary>
	/// Game speed during the race. Start applies it, and it is also restored once as many karts
	/// have finished as the player count.
	/// </summary>
	public float timeScale = 1.5f;
	public float fixedDeltaTimeScale = 0.02f;
	/// <summary>
	/// Karts in the order they finished. The list index is the finishing place that Finished2 uses
	/// to award points.
	/// </summary>
	public List<GameObject> finishedKarts;
	/// <summary>
	/// Live race order from Update: more laps first, then further along the waypoints.
	/// </summary>
	public List<GameObject> sortedKarts;
	/// <summary>
	/// Karts ordered by their Timer points, highest first. SetStandings reads it to place names in
	/// the final results.
	/// </summary>
	public List<GameObject> sortedStandings;
	public string userName;
	public string trackName;
	/// <summary>
	/// Zero-based index of this scene in the saved track list. IndexOf gives -1 if the scene name
	/// is not in the list.
	/// </summary>
	public int trackNumber;
	/// <summary>
	/// One-based track number shown on screen.
	/// </summary>
	public int trackNumberText;
	public int trackCount;
	/// <summary>
	/// Scene to load after this race: either the next entry in the track list or the main menu
	/// after the last track.
	/// </summary>
	public string NextLevelName;
	public GameObject EndCounterObj;
	public tk2dTextMesh EndCounterText;
	/// <summary>
	/// Makes sure the post-finish counter is started only once, when the player's kart finishes
	/// before the rest.
	/// </summary>
	private bool EndCountOn;
	public bool pause;
	/// <summary>
	/// Set when the player's kart finishes. It stops Escape from opening the exit menu.
	/// </summary>
	public bool finished;
	public tk2dTextMesh TrackName;
	public tk2dTextMesh TrackCurrent;
	public tk2dTextMesh TrackTotal;
	public string[] TrackList;
	private List<string> TrackIndexList;
	/// <summary>
	/// These arrays hold every sliced sprite and text mesh under each menu, inactive ones included.
	/// Start caches them so each menu can fade in piece by piece.
	/// </summary>
	public tk2dSlicedSprite[] nextRaceMenuObjects;
	public tk2dTextMesh[] nextRaceMenuTextObjects;
	public tk2dSlicedSprite[] finalResultsMenuObjects;
	public tk2dTextMesh[] finalResultsMenuTextObjects;
	public tk2dSlicedSprite[] exitMenuObjects;
	public tk2dTextMesh[] exitMenuTextObjects;
	public tk2dSlicedSprite[] settingsMenuObjects;
	public tk2dTextMesh[] settingsMenuTextObjects;
	public float FadingSpeed = 1f;
	public GameObject PlayerCamera;
	public GameObject MainControl;
	/// <summary>
	/// On-screen control buttons whose alpha follows the transparency setting.
	/// </summary>
	public List<ETCButton> transparencyObjects;
	public tk2dTextMesh Counter_Text; 
	public tk2dTextMesh Lap_Text;
	public tk2dTextMesh Pos_Text;
	public tk2dTextMesh Laptime_Text;
	public tk2dTextMesh Best_Text;
	public List<tk2dTextMesh> Exit_Texts; 
	public List<tk2dTextMesh> Settings_Texts; 
	public List<tk2dTextMesh> Resume_Texts;
	public List<tk2dTextMesh> Restart_Texts;
	public tk2dTextMesh AreYouSure_Text;
	public tk2dTextMesh Volume_Text;
	public tk2dTextMesh SteerAngle_Text;
	public tk2dTextMesh ControlTrans_Text;
	public tk2dTextMesh Screen_Text;
	public tk2dTextMesh ControlSize_Text;
	/// <summary>
	/// Which button size label is active. DecButtonSize and IncButtonSize keep the two opposite.
	/// </summary>
	public bool NormalSelected;
	public bool LargeSelected = true;
	public tk2dTextMesh ControlLayout_Text;
	public List<tk2dTextMesh> Save_Texts;
	public List<tk2dTextMesh> BackMain_Texts;
	public List<tk2dTextMesh> ShowFinal_Texts;
	public tk2dTextMesh FinalResults_Text;
	public tk2dTextMesh PosResults_Text;
	public tk2dTextMesh NameResults_Text;
	public tk2dTextMesh PointsResults_Text;
	public List<tk2dTextMesh> SettingsExit_Texts;
	public List<tk2dTextMesh> SettingsResume_Texts;
	public tk2dTextMesh Results_Text;
	public tk2dTextMesh Track_Text;
	public tk2dTextMesh Total_Text; 
	public tk2dTextMesh YourFastest_Text;
	public tk2dTextMesh FastestOnline_Text;
	public List<tk2dTextMesh> Submit_Texts;
	public tk2dUIItem SubmitButton;
	public List<tk2dTextMesh> NextRace_Texts;
	public List<tk2dTextMesh> NextRaceExit_Texts;
	public tk2dTextMesh NextRacePos_Text;
	public tk2dTextMesh NextRaceName_Text;
	public tk2dTextMesh NextRacePoints_Text;
	public GameObject[] checkpointCount;
	
	/// <summary>
	/// English labels. Every language check in this class only handles "ENG", so for any other
	/// Language value these labels are not applied.
	/// </summary>
	private string Lap_ENG = "LAP";
	private string Pos_ENG = "POS";
	private string Laptime_ENG = "LAPTIME";
	private string Best_ENG = "BEST";
	private string Exit_ENG = "EXIT & SAVE";
	private string Settings_ENG = "SETTINGS";
	private string Resume_ENG = "RESUME";
	private string Restart_ENG = "RESTART RACE";
	private string AreYouSure_ENG = "Are you sure you want to exit?";
	private string Volume_ENG = "VOLUME";
	private string SteerAngle_ENG = "STEERING ANGLE";
	private string ControlTrans_ENG = "CONTROL TRANSPARENCY";
	private string Screen_ENG = "SCREEN VIEW";
	private string Follow_ENG = "FOLLOW";
	private string Single_ENG = "SINGLE";
	private string ControlSize_ENG = "CONTROL BUTTON SIZE";
	private string Normal_ENG = "NORMAL";
	/// <summary>
	/// The "Large" button-size setting is labelled "SMALL" on screen, and IncButtonSize pairs it
	/// with controls.Small.
	/// </summary>
	private string Large_ENG = "SMALL";
	private string ControlLayout_ENG = "CONTROL LAYOUT";
	private string Save_ENG = "SAVE";
	private string SaveNotify_ENG = "SAVED";
	private string BackMain_ENG = "BACK TO MAIN";
	private string ShowFinal_ENG = "SHOW FINAL RESULTS";
	private string FinalResults_ENG = "FINAL RESULTS";
	private string PosResults_ENG = "POS";
	private string NameResults_ENG = "NAME";
	private string PointsResults_ENG = "POINTS";
	private string Results_ENG = "RESULTS";
	private string Track_ENG = "TRACK";
	private string Total_ENG = "TOTAL TIME";
	private string YourFastest_ENG = "YOUR FASTEST TIME";
	private string FastestOnline_ENG = "FASTEST ONLINE TIME";
	private string Submit_ENG = "SUBMIT";
	private string NextRace_ENG = "NEXT RACE";
	public string Language = "ENG";
	/// <summary>
	/// True when the race continues a saved season. Awake then reads the Saved* keys for laps,
	/// player count and name instead of the fresh-season keys.
	/// </summary>
	public bool SeasonLoaded;

	/// <summary>
	/// Reads the saved settings into fields and widgets before Start runs. It finds the scene
	/// objects "Controls", "PlayerCamera", "MainController", "P1_LapTime" and "P1_HUD" by name, so
	/// each must exist.
	/// </summary>
	void Awake ()
	{
		SeasonLoaded = PlayerPrefsX.GetBool("SeasonLoaded");
		// A missing or unknown "ScreenView" value matches neither check, so the field defaults
		// stay: Follow true, Single false.
		if(PlayerPrefs.GetString("ScreenView") == "Single")
		{
			Single = true;
			Follow = false;
		}
		if(PlayerPrefs.GetString("ScreenView") == "Follow")
		{
			Single = false;
			Follow = true;
		}
		checkpointCount = GameObject.FindGameObjectsWithTag("Checkpoint");
		controls = GameObject.Find("Controls").GetComponent<Controls>();
		Language = PlayerPrefs.GetString("Language");
		PlayerCamera = GameObject.Find("PlayerCamera");
		MainControl = GameObject.Find("MainController");
		Layout = PlayerPrefs.GetString("ControlLayout");
		ButtonSizeText.text = PlayerPrefs.GetString("ButtonSize");
		// PlayerPrefs.GetFloat returns 0 for a key that was never saved, so volume and
		// transparency start at zero until the settings are saved once.
		AudioListener.volume = PlayerPrefs.GetFloat("Volume");
		volume = AudioListener.volume;
		VolumeText.text = volume.ToString("P");
		VolumeBar.Value = volume;
		VolumeValue.Value = volume;
		transparency = PlayerPrefs.GetFloat("Transparency");
		TransparencyText.text = transparency.ToString("P");
		TransparencyBar.Value = transparency;
		TransparencyValue.Value = transparency;
		// The label maps the slider's 0–1 range to 0–32 degrees and clamps it to at least 14.4.
		// For example, 0.75 gives 24 deg. and 0.3 gives 9.6, which is raised to 14.4. The saved
		// "Sensitive" value reaches the slider only at the last line of this block.
		sensitive = Mathf.Clamp(SensitiveValue.Value, 0f, 1f);
		SensitiveText.text = Mathf.Clamp(SensitiveValue.Value * 32, 14.4f, 32f).ToString("0 deg.");
		SensitiveBar.Value = sensitive;
		SensitiveValue.Value = PlayerPrefs.GetFloat("Sensitive");
		
		// Marks the current view as already applied, so the button for that same view won't shift
		// the HUD again.
		if(PlayerPrefs.GetString("ScreenView") == "Single")
		{
			DecScr = false;
		}
		if(PlayerPrefs.GetString("ScreenView") == "Follow")
		{
			IncScr = false;
		}
		
		// The true argument also collects text meshes on inactive children, so ChangeLanguage can
		// relabel buttons whose menus are still hidden.
		Exit_Texts.AddRange(YesButton.GetComponentsInChildren<tk2dTextMesh> (true));
		Settings_Texts.AddRange(SettingsButton.GetComponentsInChildren<tk2dTextMesh> (true));
		Resume_Texts.AddRange(NoButton.GetComponentsInChildren<tk2dTextMesh> (true));
		Restart_Texts.AddRange(RestartButton.GetComponentsInChildren<tk2dTextMesh> (true));
		Save_Texts.AddRange(SaveButton.GetComponentsInChildren<tk2dTextMesh> (true));
		BackMain_Texts.AddRange(BackToButton.GetComponentsInChildren<tk2dTextMesh> (true));
		ShowFinal_Texts.AddRange(FinalResultsButton.GetComponentsInChildren<tk2dTextMesh> (true));
		SettingsExit_Texts.AddRange(SettingsExitButton.GetComponentsInChildren<tk2dTextMesh> (true));
		SettingsResume_Texts.AddRange(SettingsResumeButton.GetComponentsInChildren<tk2dTextMesh> (true));
		Submit_Texts.AddRange(SubmitButton.GetComponentsInChildren<tk2dTextMesh>(true));
		NextRace_Texts.AddRange(NextRaceButton.GetComponentsInChildren<tk2dTextMesh> (true));
		
		// Single view uses a fixed camera at zoom 1 with an enlarged, shifted lap time and HUD.
		// IncScreenView reverses these offsets. Follow view uses the follow script at zoom 1.5.
		if(PlayerPrefs.GetString("ScreenView") == "Single")
		{
			GameObject.Find("PlayerCamera").GetComponent<OrthoSmoothFollow>().enabled = false;
			GameObject.Find("PlayerCamera").GetComponent<tk2dCamera>().ZoomFactor = 1.0f;
			
			GameObject.Find("P1_LapTime").transform.localScale += new Vector3 (0.42f, 0.42f, 0.42f);
			GameObject.Find("P1_LapTime").transform.position += new Vector3 (10.0f, 0.5f, -0.5f);	
			GameObject.Find("P1_HUD").GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2 (-630, -205);
		}
		else
		{
			GameObject.Find("PlayerCamera").GetComponent<OrthoSmoothFollow>().enabled = true;
			GameObject.Find("PlayerCamera").GetComponent<tk2dCamera>().ZoomFactor = 1.5f;
		}
		
		PlayerHUD.SetActive (true);
		
		if (!SeasonLoaded)
		{
			// A fresh season reads the menu's choices, and a loaded season reads the values
			// SaveSeason wrote.
			MaximumLaps = PlayerPrefs.GetInt ("LapCount");
			PlayerCount = PlayerPrefs.GetString ("PlayerCount");
			userName = PlayerPrefs.GetString ("P1Name");
		}
		else 
		{
			MaximumLaps = PlayerPrefs.GetInt ("SavedLapCount");
			PlayerCount = PlayerPrefs.GetString ("SavedPlayerCount");
			userName = PlayerPrefs.GetString ("SavedPlayerName");
		}
		
		// The scene name is the track name. Start looks it up in the saved track list to find this
		// track's place.
		trackName = Application.loadedLevelName;
	}
	
	/// <summary>
	/// Applies settings that need Awake's results, sets up the season position and starts the
	/// countdown. SetPlayers must run after Awake has read PlayerCount.
	/// </summary>
	void Start ()
	{
		// Uses the steering label as it is in the scene here. The "SteeringType" preference is
		// applied to that label only further down.
		SetLayoutSprites ();
		
		for(int i = 0; i < transparencyObjects.Count; i++)
		{
			// The alpha of each control button comes from the transparency setting; the settings
			// loop in Update repeats this every frame.
			transparencyObjects[i].GetComponent<ETCButton>().normalColor = new Color(255, 255, 255, transparency);
			transparencyObjects[i].GetComponent<Image>().color = new Color(255, 255, 255, transparency);
		}
		
		transPreview.GetComponent<tk2dSlicedSprite>().color = new Color(255, 255, 255, transparency);
		
		fade = GameObject.Find ("PlayerCamera").GetComponent<FadeInOut>();
		// Speeds the race up to timeScale. fixedDeltaTime sets the physics step.
		Time.timeScale = timeScale;
		Time.fixedDeltaTime = fixedDeltaTimeScale;
		AudioListener.pause = false;
		ChangeLanguage ();
		SetPlayers ();
		
		if (PlayerPrefs.GetString ("SteeringType") == "BUTTONS")
		{
			SteeringTypeText.text = "BUTTONS";
			controls.Buttons = true;
		}
		
		if(PlayerPrefs.GetString("ScreenView") == "Follow")
		{
			if (Language == "ENG")
			{
				ScreenViewText.text = Follow_ENG;
			}	
		}
		else if(PlayerPrefs.GetString("ScreenView") == "Single")
		{
			if (Language == "ENG")
			{
				ScreenViewText.text = Single_ENG;
			}
		}
		
		if(PlayerPrefs.GetString("ButtonSize") == "Large")
		{
			if (Language == "ENG")
			{
				ButtonSizeText.text = Large_ENG;
			}
		}
		
		if(PlayerPrefs.GetString("ButtonSize") == "Normal" && NormalSelected)
		{
			if (Language == "ENG")
			{
				ButtonSizeText.text = Normal_ENG;
			}
		}
		
		TrackName.text = trackName;
		// Finds where this track sits in the season. With a four-track list and this scene third,
		// trackNumber is 2, the screen shows "3 / 4" and the next scene is TrackList[3]. On the
		// fourth track 3 + 1 equals 4, so the next scene is the main menu and the final results
		// buttons replace the next race buttons.
		trackCount = PlayerPrefs.GetInt ("TrackCount");
		TrackList = PlayerPrefsX.GetStringArray ("Tracklist");
		TrackIndexList = TrackList.ToList();
		trackNumber = TrackIndexList.IndexOf(trackName);
		trackNumberText = trackNumber + 1;
		TrackCurrent.text = trackNumberText.ToString();
		TrackTotal.text = trackCount.ToString();
		
		if (trackNumber + 1 == trackCount)
		{			
			NextLevelName = "2DMainMenu";
			ExitButton.gameObject.SetActive (false);
			NextRaceButton.gameObject.SetActive (false);
			NextRaceButtonDisabled.gameObject.SetActive (false);
			FinalResultsButton.gameObject.SetActive (true);
			FinalResultsButtonDisabled.gameObject.SetActive (true);
			RacesDone = true;
		}
		else
		{
			NextLevelName = TrackList[trackNumber + 1];
			RacesDone = false;
		}
		
		// The fade component loads this scene when its fade-out runs.
		fade.NextScene = NextLevelName;
		
		NextRaceMenuSliced ();
		FinalResultsMenuSliced ();
		ExitMenuSliced ();
		SettingsMenuSliced ();
		OnlineTop10MenuSliced ();
		
		// A new empty list each race, so places always start from first.
		finishedKarts = new List<GameObject>();
		
		// The online top 10 button is enabled only when the "ConnectOK" preference is 1. Otherwise
		// its collider is off and it is greyed out.
		if (PlayerPrefs.GetInt ("ConnectOK") == 1)
		{
			OnlineTop10Button.collider.enabled = true;
		}
		else 
		{
			OnlineTop10Button.collider.enabled = false;
			OnlineTop10Text.color = new Color(0.3f, 0.3f, 0.3f);
			OnlineTop10Sprite.color = new Color(0.3f, 0.3f, 0.3f);
		}
		
		// Calls StartRace at once and then every second until it cancels itself at zero.
		InvokeRepeating("StartRace", 0.0f, 1.0f);
	}
	
	/// <summary>
	/// Hides the full-screen blocker so the UI takes touches again. Clicked pairs TouchOff at the
	/// start of a menu change with TouchOn at its end.
	/// </summary>
	void TouchOn()
	{
		TouchBlocker.SetActive(false);
	}
	
	void TouchOff()
	{
		TouchBlocker.SetActive(true);
	}
	
	/// <summary>
	/// Sets torque and caution distance on every kart except the one named "P1", chosen by the
	/// "Difficulty" preference (1 to 3) and the "VEHICLE" preference. For any other difficulty or
	/// vehicle the kart values stay as they are. StartRace calls this on every countdown tick, and
	/// each call writes the same values.
	/// </summary>
	void SetDifficulty()
	{
		if (PlayerPrefs.GetInt ("Difficulty") == 1)
		{
			for(int o = 0; o < Karts.Count(); o++) 
			{
				if(Karts[o].name != "P1")
				{
					if(PlayerPrefs.GetString ("VEHICLE") == "FORCLASSIC")
					{
						Karts[o].GetComponent<CarController>().maxTorque = 40f;
						Karts[o].GetComponent<CarAIControl>().cautiousMaxDistance = 150f;
					}
					else if(PlayerPrefs.GetString ("VEHICLE") == "FORNEW")
					{
						Karts[o].GetComponent<CarController>().maxTorque = 45f;
						Karts[o].GetComponent<CarAIControl>().cautiousMaxDistance = 150f;
					}
					else if(PlayerPrefs.GetString ("VEHICLE") == "FOROLD")
					{
						Karts[o].GetComponent<CarController>().maxTorque = 42f;
						Karts[o].GetComponent<CarAIControl>().cautiousMaxDistance = 150f;
					}
					else if(PlayerPrefs.GetString ("VEHICLE") == "MINOR")
					{
						Karts[o].GetComponent<CarController>().maxTorque = 42f;
						Karts[o].GetComponent<CarAIControl>().cautiousMaxDistance = 150f;
					}
					else if(PlayerPrefs.GetString ("VEHICLE") == "TRACTOR")
					{
						Karts[o].GetComponent<CarController>().maxTorque = 45f;
						Karts[o].GetComponent<CarAIControl>().cautiousMaxDistance = 150f;
					}
					else if(PlayerPrefs.GetString ("VEHICLE") == "MOTORBIKE")
					{
						Karts[o].GetComponent<CarController>().maxTorque = 60f;
						Karts[o].GetComponent<CarAIControl>().cautiousMaxDistance = 150f;
					}
				}
			}
		}
		
		// Difficulty 2 gives more torque than 1, and the caution distance drops from 150 to 100.
		if (PlayerPrefs.GetInt ("Difficulty") == 2)
		{
			for(int o = 0; o < Karts.Count(); o++) 
			{
				if(Karts[o].name != "P1")
				{
					if(PlayerPrefs.GetString ("VEHICLE") == "FORCLASSIC")
					{
						Karts[o].GetComponent<CarController>().maxTorque = 45f;
						Karts[o].GetComponent<CarAIControl>().cautiousMaxDistance = 100f;
					}
					else if(PlayerPrefs.GetString ("VEHICLE") == "FORNEW")
					{
						Karts[o].GetComponent<CarController>().maxTorque = 50f;
						Karts[o].GetComponent<CarAIControl>().cautiousMaxDistance = 100f;
					}
					else if(PlayerPrefs.GetString ("VEHICLE") == "FOROLD")
					{
						Karts[o].GetComponent<CarController>().maxTorque = 47f;
						Karts[o].GetComponent<CarAIControl>().cautiousMaxDistance = 100f;
					}
					else if(PlayerPrefs.GetString ("VEHICLE") == "MINOR")
					{
						Karts[o].GetComponent<CarController>().maxTorque = 47f;
						Karts[o].GetComponent<CarAIControl>().cautiousMaxDistance = 100f;
					}
					else if(PlayerPrefs.GetString ("VEHICLE") == "TRACTOR")
					{
						Karts[o].GetComponent<CarController>().maxTorque = 50f;
						Karts[o].GetComponent<CarAIControl>().cautiousMaxDistance = 100f;
					}
					else if(PlayerPrefs.GetString ("VEHICLE") == "MOTORBIKE")
					{
						Karts[o].GetComponent<CarController>().maxTorque = 61f;
						Karts[o].GetComponent<CarAIControl>().cautiousMaxDistance = 100f;
					}
				}
			}
		}
			
		// Difficulty 3 gives the most torque and a caution distance of 50.
		if (PlayerPrefs.GetInt ("Difficulty") == 3)
		{
			for(int o = 0; o < Karts.Count(); o++) 
			{
				if(Karts[o].name != "P1")
				{
					if(PlayerPrefs.GetString ("VEHICLE") == "FORCLASSIC")
					{
						Karts[o].GetComponent<CarController>().maxTorque = 50f;
						Karts[o].GetComponent<CarAIControl>().cautiousMaxDistance = 50f;
					}
					else if(PlayerPrefs.GetString ("VEHICLE") == "FORNEW")
					{
						Karts[o].GetComponent<CarController>().maxTorque = 55f;
						Karts[o].GetComponent<CarAIControl>().cautiousMaxDistance = 50f;
					}
					else if(PlayerPrefs.GetString ("VEHICLE") == "FOROLD")
					{
						Karts[o].GetComponent<CarController>().maxTorque = 57f;
						Karts[o].GetComponent<CarAIControl>().cautiousMaxDistance = 50f;
					}
					else if(PlayerPrefs.GetString ("VEHICLE") == "MINOR")
					{
						Karts[o].GetComponent<CarController>().maxTorque = 52f;
						Karts[o].GetComponent<CarAIControl>().cautiousMaxDistance = 50f;
					}
					else if(PlayerPrefs.GetString ("VEHICLE") == "TRACTOR")
					{
						Karts[o].GetComponent<CarController>().maxTorque = 55f;
						Karts[o].GetComponent<CarAIControl>().cautiousMaxDistance = 50f;
					}
					else if(PlayerPrefs.GetString ("VEHICLE") == "MOTORBIKE")
					{
						Karts[o].GetComponent<CarController>().maxTorque = 62f;
						Karts[o].GetComponent<CarAIControl>().cautiousMaxDistance = 50f;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// For a player count of N, finds karts "P1" to "PN" by name and destroys the
	/// inspector-assigned karts above N. It also clears them on the HUD component so nothing there
	/// points at a destroyed kart. With a count of "8" nothing is destroyed.
	/// </summary>
	void SetPlayers ()
	{
		if (PlayerCount == "1") 
		{
			P1 = GameObject.Find ("P1");
			Destroy (P2);
			P2 = null;
			GameObject.Find("HUD").GetComponent<HUD>().P2 = null;
			Destroy (P3);
			P3 = null;
			GameObject.Find("HUD").GetComponent<HUD>().P3 = null;
			Destroy (P4);
			P4 = null;
			GameObject.Find("HUD").GetComponent<HUD>().P4 = null;
			Destroy (P5);
			P5 = null;
			GameObject.Find("HUD").GetComponent<HUD>().P5 = null;
			Destroy (P6);
			P6 = null;
			GameObject.Find("HUD").GetComponent<HUD>().P6 = null;
			Destroy (P7);
			P7 = null;
			GameObject.Find("HUD").GetComponent<HUD>().P7 = null;
			Destroy (P8);
			P8 = null;
			GameObject.Find("HUD").GetComponent<HUD>().P8 = null;
		}

        else if (PlayerCount == "2") 
		{
			P1 = GameObject.Find ("P1");
			P2 = GameObject.Find ("P2");
			Destroy (P3);
			P3 = null;
			GameObject.Find("HUD").GetComponent<HUD>().P3 = null;
			Destroy (P4);
			P4 = null;
			GameObject.Find("HUD").GetComponent<HUD>().P4 = null;
			Destroy (P5);
			P5 = null;
			GameObject.Find("HUD").GetComponent<HUD>().P5 = null;
			Destroy (P6);
			P6 = null;
			GameObject.Find("HUD").GetComponent<HUD>().P6 = null;
			Destroy (P7);
			P7 = null;
			GameObject.Find("HUD").GetComponent<HUD>().P7 = null;
			Destroy (P8);
			P8 = null;	
			GameObject.Find("HUD").GetComponent<HUD>().P8 = null;
		}
		
		else if (PlayerCount == "3") 
		{
			P1 = GameObject.Find ("P1");
			P2 = GameObject.Find ("P2");
			P3 = GameObject.Find ("P3");
			Destroy (P4);
			P4 = null;
			GameObject.Find("HUD").GetComponent<HUD>().P4 = null;
			Destroy (P5);
			P5 = null;
			GameObject.Find("HUD").GetComponent<HUD>().P5 = null;
			Destroy (P6);
			P6 = null;
			GameObject.Find("HUD").GetComponent<HUD>().P6 = null;
			Destroy (P7);
			P7 = null;
			GameObject.Find("HUD").GetComponent<HUD>().P7 = null;
			Destroy (P8);
			P8 = null;	
			GameObject.Find("HUD").GetComponent<HUD>().P8 = null;
		}
		
		else if (PlayerCount == "4") 
		{
			P1 = GameObject.Find ("P1");
			P2 = GameObject.Find ("P2");
			P3 = GameObject.Find ("P3");
			P4 = GameObject.Find ("P4");
			Destroy (P5);
			P5 = null;
			GameObject.Find("HUD").GetComponent<HUD>().P5 = null;
			Destroy (P6);
			P6 = null;
			GameObject.Find("HUD").GetComponent<HUD>().P6 = null;
			Destroy (P7);
			P7 = null;
			GameObject.Find("HUD").GetComponent<HUD>().P7 = null;
			Destroy (P8);
			P8 = null;
			GameObject.Find("HUD").GetComponent<HUD>().P8 = null;
		}
		
		else if (PlayerCount == "5") 
		{
			P1 = GameObject.Find ("P1");
			P2 = GameObject.Find ("P2");
			P3 = GameObject.Find ("P3");
			P4 = GameObject.Find ("P4");
			P5 = GameObject.Find ("P5");
			Destroy (P6);
			P6 = null;
			GameObject.Find("HUD").GetComponent<HUD>().P6 = null;
			Destroy (P7);
			P7 = null;
			GameObject.Find("HUD").GetComponent<HUD>().P7 = null;
			Destroy (P8);
			P8 = null;
			GameObject.Find("HUD").GetComponent<HUD>().P8 = null;
		}
		
		else if (PlayerCount == "6") 
		{
			P1 = GameObject.Find ("P1");
			P2 = GameObject.Find ("P2");
			P3 = GameObject.Find ("P3");
			P4 = GameObject.Find ("P4");
			P5 = GameObject.Find ("P5");
			P6 = GameObject.Find ("P6");
			Destroy (P7);
			P7 = null;
			GameObject.Find("HUD").GetComponent<HUD>().P7 = null;
			Destroy (P8);		
			P8 = null;
			GameObject.Find("HUD").GetComponent<HUD>().P8 = null;
		}
		
		else if (PlayerCount == "7") 
		{
			P1 = GameObject.Find ("P1");
			P2 = GameObject.Find ("P2");
			P3 = GameObject.Find ("P3");
			P4 = GameObject.Find ("P4");
			P5 = GameObject.Find ("P5");
			P6 = GameObject.Find ("P6");
			P7 = GameObject.Find ("P7");
			Destroy (P8);	
			P8 = null;	
			GameObject.Find("HUD").GetComponent<HUD>().P8 = null;
		}
		
		else if (PlayerCount == "8") 
		{
			P1 = GameObject.Find ("P1");
			P2 = GameObject.Find ("P2");
			P3 = GameObject.Find ("P3");
			P4 = GameObject.Find ("P4");
			P5 = GameObject.Find ("P5");
			P6 = GameObject.Find ("P6");
			P7 = GameObject.Find ("P7");
			P8 = GameObject.Find ("P8"); 
		}
		
		// Loads the season totals that earlier races wrote through SetResults.
		P1Points = PlayerPrefs.GetFloat ("P1Points");
		P2Points = PlayerPrefs.GetFloat ("P2Points");
		P3Points = PlayerPrefs.GetFloat ("P3Points");
		P4Points = PlayerPrefs.GetFloat ("P4Points");
		P5Points = PlayerPrefs.GetFloat ("P5Points");
		P6Points = PlayerPrefs.GetFloat ("P6Points");
		P7Points = PlayerPrefs.GetFloat ("P7Points");
		P8Points = PlayerPrefs.GetFloat ("P8Points");
		
		// Uses the same clamped angle as the settings label, so the steering limit matches what is
		// shown.
		P1.GetComponent<CarController>().maxSteerAngle = Mathf.Clamp(SensitiveValue.Value * 32, 14.4f, 32f);
	}

	/// <summary>
	/// Cached in Start and used for the fade-in when the next race menu opens, both after the
	/// player finishes and when returning from the top 10.
	/// </summary>
	void NextRaceMenuSliced ()
	{
		nextRaceMenuObjects = NextRaceMenu.GetComponentsInChildren<tk2dSlicedSprite>(true);
		nextRaceMenuTextObjects = NextRaceMenu.GetComponentsInChildren<tk2dTextMesh>(true);
	}
	
	void FinalResultsMenuSliced ()
	{
		finalResultsMenuObjects = ResultsMenu.GetComponentsInChildren<tk2dSlicedSprite>(true);
		finalResultsMenuTextObjects = ResultsMenu.GetComponentsInChildren<tk2dTextMesh>(true);
	}
	
	void ExitMenuSliced ()
	{
		exitMenuObjects = ExitMenu.GetComponentsInChildren<tk2dSlicedSprite>(true);
		exitMenuTextObjects = ExitMenu.GetComponentsInChildren<tk2dTextMesh>(true);
	}
	
	void SettingsMenuSliced ()
	{
		settingsMenuObjects = SettingsMenu.GetComponentsInChildren<tk2dSlicedSprite>(true);
		settingsMenuTextObjects = SettingsMenu.GetComponentsInChildren<tk2dTextMesh>(true);
	}
	
	void OnlineTop10MenuSliced ()
	{
		onlineTop10MenuObjects = OnlineTop10Menu.GetComponentsInChildren<tk2dSlicedSprite>(true);
		onlineTop10MenuTextObjects = OnlineTop10Menu.GetComponentsInChildren<tk2dTextMesh>(true);
	}
	
	/// <summary>
	/// Picks the layout preview sprites to match the steering label. Update calls it every frame
	/// while settings are open, so the preview follows the steering buttons. Any other label leaves
	/// the sprites unchanged.
	/// </summary>
	void SetLayoutSprites ()
	{
		if (SteeringTypeText.text == "BUTTONS")
		{			
			Layout1OFF.GetComponent<tk2dSlicedSprite> ().SetSprite (guiCollection, "layout1_buttons_off");
			Layout1ON.GetComponent<tk2dSlicedSprite> ().SetSprite (guiCollection, "layout1_buttons");
			Layout2OFF.GetComponent<tk2dSlicedSprite> ().SetSprite (guiCollection, "layout2_buttons_off");
			Layout2ON.GetComponent<tk2dSlicedSprite> ().SetSprite (guiCollection, "layout2_buttons");
		}
		
		else if (SteeringTypeText.text == "STEERING")
		{
			Layout1OFF.GetComponent<tk2dSlicedSprite> ().SetSprite (guiCollection, "layout1_steering_off");
			Layout1ON.GetComponent<tk2dSlicedSprite> ().SetSprite (guiCollection, "layout1_steering");
			Layout2OFF.GetComponent<tk2dSlicedSprite> ().SetSprite (guiCollection, "layout2_steering_off");
			Layout2ON.GetComponent<tk2dSlicedSprite> ().SetSprite (guiCollection, "layout2_steering");
		}
		
		else if (SteeringTypeText.text == "JOYSTICK")
		{
			Layout1OFF.GetComponent<tk2dSlicedSprite>().SetSprite(guiCollection, "layout1_joystick_off");
			Layout1ON.GetComponent<tk2dSlicedSprite>().SetSprite(guiCollection, "layout1_joystick");
			Layout2OFF.GetComponent<tk2dSlicedSprite>().SetSprite(guiCollection, "layout2_joystick_off");
			Layout2ON.GetComponent<tk2dSlicedSprite>().SetSprite(guiCollection, "layout2_joystick");
		}
	}
	
	/// <summary>
	/// Writes the English labels into every menu text. Only "ENG" is handled; other languages keep
	/// the scene's text.
	/// </summary>
	void ChangeLanguage ()
	{
		if(Language == "ENG")
		{
			for(int i = 0; i < Resume_Texts.Count; i++)
			{
				Resume_Texts[i].text = Resume_ENG;
			}
			
			for(int i = 0; i < Settings_Texts.Count; i++)
			{
				Settings_Texts[i].text = Settings_ENG;
			}
			
			for(int i = 0; i < Exit_Texts.Count; i++)
			{
				Exit_Texts[i].text = Exit_ENG;
			}
			
			for(int i = 0; i < Resume_Texts.Count; i++)
			{
				Resume_Texts[i].text = Resume_ENG;
			}
			
			for(int i = 0; i < BackMain_Texts.Count; i++)
			{
				BackMain_Texts[i].text = BackMain_ENG;
			}
			
			for(int i = 0; i < SettingsExit_Texts.Count; i++)
			{
				SettingsExit_Texts[i].text = Exit_ENG;
			}
			
			for(int i = 0; i < SettingsResume_Texts.Count; i++)
			{
				SettingsResume_Texts[i].text = Resume_ENG;
			}
			
			for(int i = 0; i < Restart_Texts.Count; i++)
			{
				Restart_Texts[i].text = Restart_ENG;
			}
			
			AreYouSure_Text.text = AreYouSure_ENG;
			Volume_Text.text = Volume_ENG;
			SteerAngle_Text.text = SteerAngle_ENG;
			ControlTrans_Text.text = ControlTrans_ENG;
			Screen_Text.text = Screen_ENG;
			ControlSize_Text.text = ControlSize_ENG;
			ControlLayout_Text.text = ControlLayout_ENG;
			
			// Shows the size label that matches the saved "ButtonSize" value. A missing value
			// leaves the label as Awake set it.
			if(PlayerPrefs.GetString("ButtonSize") == "Large")
			{
				ButtonSizeText.text = Large_ENG;
			}
			
			if(PlayerPrefs.GetString("ButtonSize") == "Normal")
			{
				ButtonSizeText.text = Normal_ENG;
			}
			
			for(int i = 0; i < Save_Texts.Count; i++)
			{
				Save_Texts[i].text = Save_ENG;
			}
			
			Lap_Text.text = Lap_ENG;
			Pos_Text.text = Pos_ENG;
			Laptime_Text.text = Laptime_ENG;
			Best_Text.text = Best_ENG;
			FinalResults_Text.text = FinalResults_ENG;
			PosResults_Text.text = PosResults_ENG;
			NameResults_Text.text = NameResults_ENG;
			PointsResults_Text.text = PointsResults_ENG;
			Results_Text.text = PosResults_ENG;
			
			for(int i = 0; i < Submit_Texts.Count; i++)
			{
				Submit_Texts[i].text = Submit_ENG;
			}
			
			YourFastest_Text.text = YourFastest_ENG;
			FastestOnline_Text.text = FastestOnline_ENG;
			Results_Text.text = Results_ENG;
			Track_Text.text = Track_ENG;
			Total_Text.text = Total_ENG;
			
			for(int i = 0; i < NextRace_Texts.Count; i++)
			{
				NextRace_Texts[i].text = NextRace_ENG;
			}
			
			for(int i = 0; i < ShowFinal_Texts.Count; i++)
			{
				ShowFinal_Texts[i].text = ShowFinal_ENG;
			}
			
			for(int i = 0; i < NextRaceExit_Texts.Count; i++)
			{
				NextRaceExit_Texts[i].text = Exit_ENG;
			}
			
			NextRaceName_Text.text = NameResults_ENG;
			NextRacePos_Text.text = PosResults_ENG;
			NextRacePoints_Text.text = PointsResults_ENG;
		}
	}
	
	/// <summary>
	/// Freezes the game for the exit menu. With Time.timeScale at 0 no scaled-time updates advance,
	/// and audio is paused.
	/// </summary>
	void PauseGame () 
	{
		ExitOn = true;
		pause = true;
		AudioListener.pause = true;
		savedTimeScale = timeScale;
		Time.timeScale = 0f;
	}
	
	/// <summary>
	/// Closes both pause menus and returns to the stored speed. It shows the on-screen buttons
	/// again only when the button steering mode is active.
	/// </summary>
	void ResumeGame ()
	{
		SettingsOn = false;
		ExitOn = false;
		pause = false;
		TouchOn();
		Time.timeScale = savedTimeScale;
		AudioListener.pause = false;
		PlayerHUD.SetActive(true);
		ExitMenu.SetActive(false);
		SettingsMenu.SetActive(false);
		controls.ShowReset();
		
		if (controls.Buttons)
		{
			controls.ShowButtons();
		}
	}

	/// <summary>
	/// Subscribes Clicked to each button. OnDisable removes the same set, so the handler is never
	/// attached twice across enable cycles.
	/// </summary>
	void OnEnable()
    {
        YesButton.OnClickUIItem += Clicked;
		NoButton.OnClickUIItem += Clicked;
		NextRaceButton.OnClickUIItem += Clicked;
		ExitButton.OnClickUIItem += Clicked;
		BackToButton.OnClickUIItem += Clicked;
		FinalResultsButton.OnClickUIItem += Clicked;
		SettingsExitButton.OnClickUIItem += Clicked;
		SettingsResumeButton.OnClickUIItem += Clicked;
		SaveButton.OnClickUIItem += Clicked;
		SettingsButton.OnClickUIItem += Clicked;
		IncButtonSize.OnClickUIItem += Clicked;
		DecButtonSize.OnClickUIItem += Clicked;
		IncScreenView.OnClickUIItem += Clicked;
		DecScreenView.OnClickUIItem += Clicked;
		IncSteeringType.OnClickUIItem += Clicked;
		DecSteeringType.OnClickUIItem += Clicked;
		RestartButton.OnClickUIItem += Clicked;
		OnlineTop10Button.OnClickUIItem += Clicked;
		OnlineTop10BackButton.OnClickUIItem += Clicked;
		NotifyOkButton.OnClickUIItem += Clicked;
    }
	
	/// <summary>
	/// One handler for all buttons, told apart by reference. The first chain is if/else. The next
	/// race, back to main and final results checks come after it as separate ifs, but each button
	/// matches only one branch.
	/// </summary>
	void Clicked(tk2dUIItem clickedUIItem)
    {
		// Exit from the pause or settings menu in the middle of a race. It records this track to
		// resume and saves the season with the totals loaded at Start. The time scale goes back to
		// 1 because pausing set it to 0, and the fade needs time to run.
		if (clickedUIItem == YesButton || clickedUIItem == SettingsExitButton)
		{
			TouchOff();
			PlayerPrefs.SetString ("SavedThisTrack", trackName);
			SaveSeason();
			Time.timeScale = 1f;
			fade.NextScene = "2DMainMenu";
			fade.fadeOut = true;	
		}
		
		else if (clickedUIItem == ExitButton)
		{
			// Exit after the race. It saves the best lap only if the player's kart has finished,
			// clears the resume track and stores the next track as the season's next stop.
			TouchOff();
			
			if (GameObject.Find("P1").GetComponent<Timer>().finished == true)
			{
				GameObject.Find("P1").GetComponent<Timer>().SaveFastestLTToFile();
			}
			
			PlayerPrefs.SetString ("SavedThisTrack", string.Empty);
			PlayerPrefs.SetString ("SavedNextTrack", NextLevelName);
			// The season totals now hold this race's points, which the saved season carries on.
			P1Points = PlayerPrefs.GetFloat ("P1Points");
			P2Points = PlayerPrefs.GetFloat ("P2Points");
			P3Points = PlayerPrefs.GetFloat ("P3Points");
			P4Points = PlayerPrefs.GetFloat ("P4Points");
			P5Points = PlayerPrefs.GetFloat ("P5Points");
			P6Points = PlayerPrefs.GetFloat ("P6Points");
			P7Points = PlayerPrefs.GetFloat ("P7Points");
			P8Points = PlayerPrefs.GetFloat ("P8Points");
			SaveSeason();
			Time.timeScale = 1f;
			fade.NextScene = "2DMainMenu";
			fade.fadeOut = true;
		}
		
		else if (clickedUIItem == NoButton || clickedUIItem == SettingsResumeButton)
		{
			// Resume from either pause menu.
			TouchOff();
			ResumeGame();
		}
		
		else if (clickedUIItem == RestartButton)
		{
			// Reloads the current scene, which starts the race again from Awake.
			TouchOff();
			Application.LoadLevel(Application.loadedLevelName);
		}
		
		else if (clickedUIItem == SettingsButton)
		{
			// Swaps the exit menu for settings. SettingsOn turns on the live preview in Update.
			TouchOff();
			SettingsOn = true;
			ExitOn = false;
			ExitMenu.SetActive(false);
			
			for (int i = 0; i < settingsMenuObjects.Length; i++)
			{
				StartCoroutine(UtilityMethod.fadeIn(settingsMenuObjects[i], FadingSpeed));	
			}
			
			for (int i = 0; i < settingsMenuTextObjects.Length; i++)
			{
				StartCoroutine(UtilityMethod.fadeIn(settingsMenuTextObjects[i], FadingSpeed));	
			}
			
			SettingsMenu.SetActive(true);
			TouchOn();
		}
		
		else if (clickedUIItem == OnlineTop10Button)
		{
			// Asks the HSController on the object named "MAIN" for the top 10 and shows that menu
			// in place of the next race menu.
			TouchOff();
			GameObject.Find("MAIN").GetComponent<HSController>().Get10();
			NextRaceMenu.SetActive(false);
			
			for (int i = 0; i < onlineTop10MenuObjects.Length; i++)
			{
				StartCoroutine(UtilityMethod.fadeIn(onlineTop10MenuObjects[i], FadingSpeed));	
			}
			
			for (int i = 0; i < onlineTop10MenuTextObjects.Length; i++)
			{
				StartCoroutine(UtilityMethod.fadeIn(onlineTop10MenuTextObjects[i], FadingSpeed));	
			}
			
			OnlineTop10Menu.SetActive(true);
			TouchOn();
		}
		
		else if (clickedUIItem == OnlineTop10BackButton)
		{
			// Goes back from the top 10 to the next race menu, fading it in again.
			TouchOff();
			OnlineTop10Menu.SetActive(false);
			
			for (int i = 0; i < nextRaceMenuObjects.Length; i++)
			{
				StartCoroutine(UtilityMethod.fadeIn(nextRaceMenuObjects[i], FadingSpeed));	
			}
			
			for (int i = 0; i < nextRaceMenuTextObjects.Length; i++)
			{
				StartCoroutine(UtilityMethod.fadeIn(nextRaceMenuTextObjects[i], FadingSpeed));	
			}
			
			NextRaceMenu.SetActive(true);
			TouchOn();
		}
		
		else if (clickedUIItem == DecButtonSize) 
		{
			// The size choice is stored as soon as it is pressed, before the Save button.
			controls.Small = false;
			controls.Normal = true;
			NormalSelected = true;
			LargeSelected = false;
			PlayerPrefs.SetString("ButtonSize", "Normal");
			
			if(Language == "ENG" && NormalSelected == true)
			{
				ButtonSizeText.text = Normal_ENG;
			}
		}
		
		else if (clickedUIItem == IncButtonSize) 
		{	
			controls.Small = true;
			controls.Normal = false;
			LargeSelected = true;
			NormalSelected = false;
			PlayerPrefs.SetString("ButtonSize", "Large");
			
			if(Language == "ENG" && LargeSelected == true)
			{
				ButtonSizeText.text = Large_ENG;
			}
		}
		
		else if (clickedUIItem == DecScreenView) 
		{					
			// Switches to single view. The camera stops following and moves to a fixed point, and
			// the HUD shift is applied only if DecScr says it hasn't been already.
			if(Language == "ENG")
			{
				ScreenViewText.text = Single_ENG;
			}
			
			PlayerCamera.GetComponent<OrthoSmoothFollow>().enabled = false;
			PlayerCamera.transform.position = new Vector3(7f, 35f, 15f);
			
			if(DecScr == true)
			{
				GameObject.Find("P1_LapTime").transform.localScale += new Vector3 (0.42f, 0.42f, 0.42f);
				GameObject.Find("P1_LapTime").transform.position += new Vector3 (10.0f, 0.5f, -0.5f);	
				GameObject.Find("P1_HUD").GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2 (-630, -205);
			}
				
			// Mathf.Lerp clamps its t to 0–1, so once Time.time passes 1 second this sets the zoom
			// straight to 1. At Time.time 0.4 it would give 1.3.
			PlayerCamera.GetComponent<tk2dCamera>().ZoomFactor = Mathf.Lerp(1.5f, 1f, Time.time);
			PlayerPrefs.SetString("ScreenView", "Single");
			Single = true;
			Follow = false;
			IncScr = true;
			DecScr = false;
		}
		
		else if (clickedUIItem == IncScreenView) 
		{
			if(Language == "ENG")
			{
				ScreenViewText.text = Follow_ENG;
			}
			
			PlayerCamera.GetComponent<OrthoSmoothFollow>().enabled = true;
			
			// Removes exactly the scale and offset that single view added, so the HUD returns to
			// its follow layout.
			if(IncScr == true)
			{
				GameObject.Find("P1_LapTime").transform.localScale -= new Vector3 (0.42f, 0.42f, 0.42f);
				GameObject.Find("P1_LapTime").transform.position -= new Vector3 (10.0f, 0.5f, -0.5f);
				GameObject.Find("P1_HUD").GetComponent<tk2dCameraAnchor>().AnchorOffsetPixels = new Vector2 (-340, -205);
			}
			
			// The same clamping applies here: after the first second this sets the zoom to 1.5.
			PlayerCamera.GetComponent<tk2dCamera>().ZoomFactor = Mathf.Lerp(1f, 1.5f, Time.time);	
			PlayerPrefs.SetString("ScreenView", "Follow");
			Single = false;
			Follow = true;
			IncScr = false;
			DecScr = true;
		}
		
		else if (clickedUIItem == IncSteeringType) 
		{
			// This button only moves from BUTTONS to STEERING. From STEERING or JOYSTICK pressing
			// it changes nothing.
			if (SteeringTypeText.text == "BUTTONS")
			{
				SteeringTypeText.text = "STEERING";
				controls.Buttons = false;
			}
		}
		
		else if (clickedUIItem == DecSteeringType)
		{
			// Steps JOYSTICK to STEERING and STEERING to BUTTONS, and BUTTONS stays put. Only the
			// move into BUTTONS calls SetButtons on the controls.
			if (SteeringTypeText.text == "JOYSTICK")
			{
				SteeringTypeText.text = "STEERING";
				controls.Buttons = false;
			}
			
			else if (SteeringTypeText.text == "STEERING")
			{
				SteeringTypeText.text = "BUTTONS";
				controls.Buttons = true;
				controls.SetButtons();
			}
			
			else if (SteeringTypeText.text == "BUTTONS")
			{
				SteeringTypeText.text = "BUTTONS";
			}
		}
		
		else if (clickedUIItem == NotifyOkButton)
		{
			NotifyPopUp.SetActive(false);
			NotifyText.text = string.Empty;
			NotifyText2.text = string.Empty;
		}

		else if (clickedUIItem == SaveButton) 
		{
			// Stores every setting in one pass. The steering label text is stored as is, and Start
			// compares that value with "BUTTONS".
			NotifyText.text = SaveNotify_ENG;
			PlayerPrefs.SetString("ControlLayout", Layout);
			PlayerPrefs.SetString("SteeringType", SteeringTypeText.text);
			
			// Exactly one of Single or Follow is set by the view buttons, so one ScreenView value
			// is written.
			if(Single == true)
			{
				PlayerPrefs.SetString("ScreenView", "Single");
			}
			else if(Follow == true)
			{
				PlayerPrefs.SetString("ScreenView", "Follow");
			}
			
			if(controls.Normal == true)
			{
				PlayerPrefs.SetString("ButtonSize", "Normal");
			}
			else if(controls.Small == true)
			{
				PlayerPrefs.SetString("ButtonSize", "Large");
			}
			
			PlayerPrefs.SetFloat("Volume", AudioListener.volume);
			PlayerPrefs.SetFloat("Sensitive", sensitive);
			PlayerPrefs.SetFloat("Transparency", transparency);
			NotifyPopUp.SetActive(true);
		}
		
		// The finishing points are already in PlayerPrefs from SetResults, so only the best lap
		// needs saving before the next track loads.
		if (clickedUIItem == NextRaceButton)
		{				
			TouchOff();
			GameObject.Find ("P1").GetComponent<Timer>().SaveFastestLTToFile ();
			fade.NextScene = NextLevelName;
			fade.fadeOut = true;
		}
		
		// Ends the season: all eight point totals are set to zero in PlayerPrefs before returning
		// to the main menu.
		if (clickedUIItem == BackToButton)
		{
			TouchOff();
			
			GameObject.Find ("P1").GetComponent<Timer>().SaveFastestLTToFile ();
			PlayerPrefs.SetFloat ("P1Points", 0);
			PlayerPrefs.SetFloat ("P2Points", 0);
			PlayerPrefs.SetFloat ("P3Points", 0);
			PlayerPrefs.SetFloat ("P4Points", 0);
			PlayerPrefs.SetFloat ("P5Points", 0);
			PlayerPrefs.SetFloat ("P6Points", 0);
			PlayerPrefs.SetFloat ("P7Points", 0);
			PlayerPrefs.SetFloat ("P8Points", 0);

			fade.NextScene = "2DMainMenu";
			fade.fadeOut = true;
		}
		
		// Fills the final table by points. Each active kart is placed by SetStandings on the row
		// of its index in sortedStandings. A single player is written straight to the first row.
		if (clickedUIItem == FinalResultsButton)
		{
			TouchOff();
			P1.GetComponent<Timer>().selected = true;
			
			if (PlayerCount == "8")
			{
				SetStandings ("P1", P1);
				SetStandings ("P2", P2);
				SetStandings ("P3", P3);
				SetStandings ("P4", P4);
				SetStandings ("P5", P5);
				SetStandings ("P6", P6);
				SetStandings ("P7", P7);
				SetStandings ("P8", P8);
			}
			else if (PlayerCount == "7")
			{
				SetStandings ("P1", P1);
				SetStandings ("P2", P2);
				SetStandings ("P3", P3);
				SetStandings ("P4", P4);
				SetStandings ("P5", P5);
				SetStandings ("P6", P6);
				SetStandings ("P7", P7);
			}
			else if (PlayerCount == "6")
			{
				SetStandings ("P1", P1);
				SetStandings ("P2", P2);
				SetStandings ("P3", P3);
				SetStandings ("P4", P4);
				SetStandings ("P5", P5);
				SetStandings ("P6", P6);
			}
			else if (PlayerCount == "5")
			{
				SetStandings ("P1", P1);
				SetStandings ("P2", P2);
				SetStandings ("P3", P3);
				SetStandings ("P4", P4);
				SetStandings ("P5", P5);
			}
			else if (PlayerCount == "4")
			{
				SetStandings ("P1", P1);
				SetStandings ("P2", P2);
				SetStandings ("P3", P3);
				SetStandings ("P4", P4);
			}
			else if (PlayerCount == "3")
			{
				SetStandings ("P1", P1);
				SetStandings ("P2", P2);
				SetStandings ("P3", P3);
			}
			else if (PlayerCount == "2")
			{
				SetStandings ("P1", P1);
				SetStandings ("P2", P2);
			}
			else if (PlayerCount == "1")
			{
				FirstPoints.text = P1.GetComponent<Timer>().points.ToString();
				FirstPosName.text = P1.GetComponent<Timer>().PlayerName;
			}
			
			// Fades the results menu in and hides the next race menu.
			for (int i = 0; i < finalResultsMenuObjects.Length; i++)
			{
				StartCoroutine(UtilityMethod.fadeIn(finalResultsMenuObjects[i], FadingSpeed));	
			}
			
			for (int i = 0; i < finalResultsMenuTextObjects.Length; i++)
			{
				StartCoroutine(UtilityMethod.fadeIn(finalResultsMenuTextObjects[i], FadingSpeed));	
			}
			
			NextRaceMenu.SetActive(false);
			ResultsMenu.SetActive(true);
			TouchOn();
		}
	}
	
	/// <summary>
	/// Writes one kart's points and name on the row of its position in sortedStandings. For
	/// example, with sortedStandings [P3, P1, P2], the call for "P1" fills the second row. Each
	/// player-count branch checks only the first N entries, so sortedStandings must hold at least
	/// that many karts.
	/// </summary>
	void SetStandings (string playerName, GameObject playerObject)
	{
		if (PlayerCount == "8")
		{
			if (sortedStandings[0].gameObject.name == playerName)
			{
				FirstPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				FirstPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
			else if (sortedStandings[1].gameObject.name == playerName)
			{
				SecondPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				SecondPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
			else if (sortedStandings[2].gameObject.name == playerName)
			{
				ThirdPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				ThirdPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
			else if (sortedStandings[3].gameObject.name == playerName)
			{
				FourthPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				FourthPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
			else if (sortedStandings[4].gameObject.name == playerName)
			{
				FifthPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				FifthPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
			else if (sortedStandings[5].gameObject.name == playerName)
			{
				SixthPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				SixthPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
			else if (sortedStandings[6].gameObject.name == playerName)
			{
				SeventhPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				SeventhPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
			else if (sortedStandings[7].gameObject.name == playerName)
			{
				EightPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				EightPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
		}
		
		if (PlayerCount == "7")
		{
			if (sortedStandings[0].gameObject.name == playerName)
			{
				FirstPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				FirstPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
			else if (sortedStandings[1].gameObject.name == playerName)
			{
				SecondPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				SecondPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
			else if (sortedStandings[2].gameObject.name == playerName)
			{
				ThirdPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				ThirdPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
			else if (sortedStandings[3].gameObject.name == playerName)
			{
				FourthPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				FourthPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
			else if (sortedStandings[4].gameObject.name == playerName)
			{
				FifthPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				FifthPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
			else if (sortedStandings[5].gameObject.name == playerName)
			{
				SixthPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				SixthPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
			else if (sortedStandings[6].gameObject.name == playerName)
			{
				SeventhPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				SeventhPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
		}
		
		if (PlayerCount == "6")
		{
			if (sortedStandings[0].gameObject.name == playerName)
			{
				FirstPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				FirstPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
			else if (sortedStandings[1].gameObject.name == playerName)
			{
				SecondPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				SecondPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
			else if (sortedStandings[2].gameObject.name == playerName)
			{
				ThirdPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				ThirdPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
			else if (sortedStandings[3].gameObject.name == playerName)
			{
				FourthPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				FourthPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
			else if (sortedStandings[4].gameObject.name == playerName)
			{
				FifthPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				FifthPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
			else if (sortedStandings[5].gameObject.name == playerName)
			{
				SixthPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				SixthPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
		}
		
		if (PlayerCount == "5")
		{
			if (sortedStandings[0].gameObject.name == playerName)
			{
				FirstPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				FirstPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
			else if (sortedStandings[1].gameObject.name == playerName)
			{
				SecondPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				SecondPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
			else if (sortedStandings[2].gameObject.name == playerName)
			{
				ThirdPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				ThirdPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
			else if (sortedStandings[3].gameObject.name == playerName)
			{
				FourthPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				FourthPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
			else if (sortedStandings[4].gameObject.name == playerName)
			{
				FifthPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				FifthPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
		}
		
		if (PlayerCount == "4")
		{
			if (sortedStandings[0].gameObject.name == playerName)
			{
				FirstPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				FirstPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
			else if (sortedStandings[1].gameObject.name == playerName)
			{
				SecondPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				SecondPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
			else if (sortedStandings[2].gameObject.name == playerName)
			{
				ThirdPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				ThirdPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
			else if (sortedStandings[3].gameObject.name == playerName)
			{
				FourthPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				FourthPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
		}
		
		if (PlayerCount == "3")
		{
			if (sortedStandings[0].gameObject.name == playerName)
			{
				FirstPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				FirstPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
			else if (sortedStandings[1].gameObject.name == playerName)
			{
				SecondPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				SecondPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
			else if (sortedStandings[2].gameObject.name == playerName)
			{
				ThirdPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				ThirdPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
		}
		
		if (PlayerCount == "2")
		{
			if (sortedStandings[0].gameObject.name == playerName)
			{
				FirstPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				FirstPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
			else if (sortedStandings[1].gameObject.name == playerName)
			{
				SecondPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				SecondPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
		}
		
		if (PlayerCount == "1")
		{
			if (sortedStandings[0].gameObject.name == playerName)
			{
				FirstPoints.text = playerObject.GetComponent<Timer>().points.ToString();
				FirstPosName.text = playerObject.GetComponent<Timer>().PlayerName;
			}
		}
	}

    void OnDisable()
    {
        YesButton.OnClickUIItem -= Clicked;
		NoButton.OnClickUIItem -= Clicked;
		NextRaceButton.OnClickUIItem -= Clicked;
		ExitButton.OnClickUIItem -= Clicked;
		BackToButton.OnClickUIItem -= Clicked;
		FinalResultsButton.OnClickUIItem -= Clicked;
		SettingsExitButton.OnClickUIItem -= Clicked;
		SettingsResumeButton.OnClickUIItem -= Clicked;
		SaveButton.OnClickUIItem -= Clicked;
		SettingsButton.OnClickUIItem -= Clicked;
		IncButtonSize.OnClickUIItem -= Clicked;
		DecButtonSize.OnClickUIItem -= Clicked;
		IncScreenView.OnClickUIItem -= Clicked;
		DecScreenView.OnClickUIItem -= Clicked;
		IncSteeringType.OnClickUIItem -= Clicked;
		DecSteeringType.OnClickUIItem -= Clicked;
		RestartButton.OnClickUIItem -= Clicked;
		OnlineTop10Button.OnClickUIItem -= Clicked;
		OnlineTop10BackButton.OnClickUIItem -= Clicked;
		NotifyOkButton.OnClickUIItem -= Clicked;
    }
	
	/// <summary>
	/// Adds the award for a finishing place (0-based) to the kart's saved total: 14, 12, 9, 6, 4,
	/// 3, 2, 1. For example, a kart "P2" with 20 saved points that finishes third gets 29. The
	/// pointsSorted flag lets this run only once per kart, although Finished2 calls it every frame.
	/// </summary>
	void SetPoints (GameObject player, int position)
	{
		if(position == 0 && player.GetComponent<Timer>().pointsSorted == false)
		{
			Pos1Tot = PlayerPrefs.GetFloat (player.name + "Points") + 14;
			player.GetComponent<Timer>().points = Pos1Tot;
			player.GetComponent<Timer>().pointsSorted = true;
			SetResults1 ();
		}

		if(position == 1  && player.GetComponent<Timer>().pointsSorted == false)
		{
			Pos2Tot = PlayerPrefs.GetFloat (player.name + "Points") + 12;
			player.GetComponent<Timer>().points = Pos2Tot;
			player.GetComponent<Timer>().pointsSorted = true;
			SetResults2 ();
		}
			
		if(position == 2  && player.GetComponent<Timer>().pointsSorted == false)
		{
			Pos3Tot = PlayerPrefs.GetFloat (player.name + "Points") + 9;
			player.GetComponent<Timer>().points = Pos3Tot;
			player.GetComponent<Timer>().pointsSorted = true;
			SetResults3 ();
		}
			
		if(position == 3  && player.GetComponent<Timer>().pointsSorted == false)
		{
			Pos4Tot = PlayerPrefs.GetFloat (player.name + "Points") + 6;
			player.GetComponent<Timer>().points = Pos4Tot;
			player.GetComponent<Timer>().pointsSorted = true;
			SetResults4 ();
		}
			
		if(position == 4  && player.GetComponent<Timer>().pointsSorted == false)
		{
			Pos5Tot = PlayerPrefs.GetFloat (player.name + "Points") + 4;
			player.GetComponent<Timer>().points = Pos5Tot;
			player.GetComponent<Timer>().pointsSorted = true;
			SetResults5 ();
		}
			
		if(position == 5  && player.GetComponent<Timer>().pointsSorted == false)
		{
			Pos6Tot = PlayerPrefs.GetFloat (player.name + "Points") + 3;
			player.GetComponent<Timer>().points = Pos6Tot;
			player.GetComponent<Timer>().pointsSorted = true;
			SetResults6 ();
		}
	
		if(position == 6  && player.GetComponent<Timer>().pointsSorted == false)
		{
			Pos7Tot = PlayerPrefs.GetFloat (player.name + "Points") + 2;
			player.GetComponent<Timer>().points = Pos7Tot;
			player.GetComponent<Timer>().pointsSorted = true;
			SetResults7 ();
		}
			
		if(position == 7  && player.GetComponent<Timer>().pointsSorted == false)
		{
			Pos8Tot = PlayerPrefs.GetFloat (player.name + "Points") + 1;
			player.GetComponent<Timer>().points = Pos8Tot;
			player.GetComponent<Timer>().pointsSorted = true;
			SetResults8 ();
		}
	}
	
	/// <summary>
	/// Called every frame from Update. It walks the first eight places in finishedKarts and gives
	/// points to each kart whose Timer reports finished, mapping the kart's name to its P1–P8
	/// field. A kart with any other name gets no points.
	/// </summary>
	void Finished2 ()
	{ 
		if (finishedKarts.Count > 0 && finishedKarts[0].GetComponent<Timer>().finished == true)
		{
			if (finishedKarts[0].name == "P1")
			{
				SetPoints (P1, 0);
			}
			else if (finishedKarts[0].name == "P2")
			{
				SetPoints (P2, 0);
			}
			else if (finishedKarts[0].name == "P3")
			{
				SetPoints (P3, 0);
			}
			else if (finishedKarts[0].name == "P4")
			{
				SetPoints (P4, 0);
			}
			else if (finishedKarts[0].name == "P5")
			{
				SetPoints (P5, 0);
			}
			else if (finishedKarts[0].name == "P6")
			{
				SetPoints (P6, 0);
			}
			else if (finishedKarts[0].name == "P7")
			{
				SetPoints (P7, 0);
			}
			else if (finishedKarts[0].name == "P8")
			{
				SetPoints (P8, 0);
			}
		}

		if (finishedKarts.Count > 1 && finishedKarts[1].GetComponent<Timer>().finished == true)
		{
			if (finishedKarts[1].name == "P1")
			{
				SetPoints (P1, 1);
			}
			else if (finishedKarts[1].name == "P2")
			{
				SetPoints (P2, 1);
			}
			else if (finishedKarts[1].name == "P3")
			{
				SetPoints (P3, 1);
			}
			else if (finishedKarts[1].name == "P4")
			{
				SetPoints (P4,1);
			}
			else if (finishedKarts[1].name == "P5")
			{
				SetPoints (P5, 1);
			}
			else if (finishedKarts[1].name == "P6")
			{
				SetPoints (P6, 1);
			}
			else if (finishedKarts[1].name == "P7")
			{
				SetPoints (P7, 1);
			}
			else if (finishedKarts[1].name == "P8")
			{
				SetPoints (P8, 1);
			}
		}
		
		if (finishedKarts.Count > 2 && finishedKarts[2].GetComponent<Timer>().finished == true)
		{
			if (finishedKarts[2].name == "P1") 
			{
				SetPoints (P1, 2);
			}
			else if (finishedKarts[2].name == "P2")
			{
				SetPoints (P2, 2);
			}
			else if (finishedKarts[2].name == "P3")
			{
				SetPoints (P3, 2);
			}
			else if (finishedKarts[2].name == "P4") 
			{
				SetPoints (P4, 2);
			}
			else if (finishedKarts[2].name == "P5") 
			{
				SetPoints (P5, 2);
			}
			else if (finishedKarts[2].name == "P6") 
			{
				SetPoints (P6, 2);
			}
			else if (finishedKarts[2].name == "P7") 
			{
				SetPoints (P7, 2);
			}
			else if (finishedKarts[2].name == "P8") 
			{
				SetPoints (P8, 2);
			}
		}
		
		if (finishedKarts.Count > 3 && finishedKarts[3].GetComponent<Timer>().finished == true) 
		{
			if (finishedKarts[3].name == "P1")
			{
				SetPoints (P1, 3);
			}
			else if (finishedKarts[3].name == "P2") 
			{
				SetPoints (P2, 3);
			}
			else if (finishedKarts[3].name == "P3") 
			{
				SetPoints (P3, 3);
			}
			else if (finishedKarts[3].name == "P4") 
			{
				SetPoints (P4, 3);
			}
			else if (finishedKarts[3].name == "P5") 
			{
				SetPoints (P5, 3);
			}
			else if (finishedKarts[3].name == "P6") 
			{
				SetPoints (P6, 3);
			}
			else if (finishedKarts[3].name == "P7") 
			{
				SetPoints (P7, 3);
			}
			else if (finishedKarts[3].name == "P8") 
			{
				SetPoints (P8, 3);
			}
		}
		
		if (finishedKarts.Count > 4 && finishedKarts[4].GetComponent<Timer>().finished == true) 
		{
			if (finishedKarts[4].name == "P1")
			{
				SetPoints (P1, 4);
			}
			else if (finishedKarts[4].name == "P2") 
			{
				SetPoints (P2, 4);
			}
			else if (finishedKarts[4].name == "P3") 
			{
				SetPoints (P3, 4);
			}
			else if (finishedKarts[4].name == "P4") 
			{
				SetPoints (P4, 4);
			}
			else if (finishedKarts[4].name == "P5") 
			{
				SetPoints (P5, 4);
			}
			else if (finishedKarts[4].name == "P6") 
			{
				SetPoints (P6, 4);
			}
			else if (finishedKarts[4].name == "P7") 
			{
				SetPoints (P7, 4);
			}
			else if (finishedKarts[4].name == "P8") 
			{
				SetPoints (P8, 4);
			}
		}
		
		if (finishedKarts.Count > 5 && finishedKarts[5].GetComponent<Timer>().finished == true) 
		{
			if (finishedKarts[5].name == "P1")
			{
				SetPoints (P1, 5);
			}
			else if (finishedKarts[5].name == "P2") 
			{
				SetPoints (P2, 5);
			}
			else if (finishedKarts[5].name == "P3") 
			{
				SetPoints (P3, 5);
			}
			else if (finishedKarts[5].name == "P4") 
			{
				SetPoints (P4, 5);
			}
			else if (finishedKarts[5].name == "P5") 
			{
				SetPoints (P5, 5);
			}
			else if (finishedKarts[5].name == "P6") 
			{
				SetPoints (P6, 5);
			}
			else if (finishedKarts[5].name == "P7") 
			{
				SetPoints (P7, 5);
			}
			else if (finishedKarts[5].name == "P8") 
			{
				SetPoints (P8, 5);
			}
		}
		
		if (finishedKarts.Count > 6 && finishedKarts[6].GetComponent<Timer>().finished == true) 
		{
			if (finishedKarts[6].name == "P1") 
			{
				SetPoints (P1, 6);
			}
			else if (finishedKarts[6].name == "P2") 
			{
				SetPoints (P2, 6);
			}
			else if (finishedKarts[6].name == "P3") 
			{
				SetPoints (P3, 6);
			}
			else if (finishedKarts[6].name == "P4") 
			{
				SetPoints (P4, 6);
			}
			else if (finishedKarts[6].name == "P5") 
			{
				SetPoints (P5, 6);
			}
			else if (finishedKarts[6].name == "P6") 
			{
				SetPoints (P6, 6);
			}
			else if (finishedKarts[6].name == "P7") 
			{
				SetPoints (P7, 6);
			}
			else if (finishedKarts[6].name == "P8") 
			{
				SetPoints (P8, 6);
			}
		}
		
		if (finishedKarts.Count > 7 && finishedKarts[7].GetComponent<Timer>().finished == true) 
		{
			if (finishedKarts[7].name == "P1") 
			{
				SetPoints (P1, 7);
			}
			else if (finishedKarts[7].name == "P2") 
			{
				SetPoints (P2, 7);
			}
			else if (finishedKarts[7].name == "P3") 
			{
				SetPoints (P3, 7);
			}
			else if (finishedKarts[7].name == "P4") 
			{
				SetPoints (P4, 7);
			}
			else if (finishedKarts[7].name == "P5") 
			{
				SetPoints (P5, 7);
			}
			else if (finishedKarts[7].name == "P6") 
			{
				SetPoints (P6, 7);
			}
			else if (finishedKarts[7].name == "P7") 
			{
				SetPoints (P7, 7);
			}
			else if (finishedKarts[7].name == "P8") 
			{
				SetPoints (P8, 7);
			}
		}
	}

	/// <summary>
	/// Shows and saves the first-place result. The new total is written to "&lt;name&gt;Points" at
	/// once, so the next scene's SetPlayers loads it.
	/// </summary>
	void SetResults1 ()
	{
		string finished = finishedKarts[0].name;
		Pos1Total.text = "(" + Pos1Tot.ToString() + ")";
		PlayerPrefs.SetFloat (finished + "Points", Pos1Tot);
		// The cast applies to the returned time before the division, giving whole minutes. For
		// 125.4567 s: minutes 2, seconds 5, and milliseconds from 125456.7, giving 125456 % 1000 =
		// 456. The text reads "02:05:456".
		int minutes1 = (int) finishedKarts[0].GetComponent<Timer>().GetFinishRaceTime() / 60;
		int seconds1 = (int) finishedKarts[0].GetComponent<Timer>().GetFinishRaceTime() % 60;
		int millis1 = (int) (finishedKarts[0].GetComponent<Timer>().GetFinishRaceTime() * 1000.0f) % 1000;
		FirstFinishedTime = string.Format ("{0:00}:{1:00}:{2:000}", minutes1, seconds1, millis1);			
		FirstTime.text = FirstFinishedTime;
		FirstTime.Commit();
		FirstName.text = finishedKarts[0].GetComponent<Timer>().PlayerName;
		FirstName.Commit();
		// Reveals the row that was filled in.
		FirstObject.SetActive (true);
		FirstPosObject.SetActive (true);
	}
	
	/// <summary>
	/// The same steps as SetResults1 for second place, with finishedKarts[1] and Pos2Tot.
	/// </summary>
	void SetResults2 ()
	{
		string finished = finishedKarts[1].name;
		Pos2Total.text = "(" + Pos2Tot.ToString() + ")";
		PlayerPrefs.SetFloat (finished + "Points", Pos2Tot);
		int minutes2 = (int) finishedKarts[1].GetComponent<Timer>().GetFinishRaceTime() / 60;
		int seconds2 = (int) finishedKarts[1].GetComponent<Timer>().GetFinishRaceTime() % 60;
		int millis2 = (int) (finishedKarts[1].GetComponent<Timer>().GetFinishRaceTime() * 1000.0f) % 1000;
		SecondFinishedTime = string.Format ("{0:00}:{1:00}:{2:000}", minutes2, seconds2, millis2);			
		SecondTime.text = SecondFinishedTime;
		SecondTime.Commit();
		SecondName.text = finishedKarts[1].GetComponent<Timer>().PlayerName;
		SecondName.Commit();
		SecondObject.SetActive (true);
		SecondPosObject.SetActive (true);
	}
	
	/// <summary>
	/// The same steps for third place, with finishedKarts[2].
	/// </summary>
	void SetResults3 ()
	{
		string finished = finishedKarts[2].name;
		Pos3Total.text = "(" + Pos3Tot.ToString() + ")";
		PlayerPrefs.SetFloat (finished + "Points", Pos3Tot);
		int minutes3 = (int) finishedKarts[2].GetComponent<Timer>().GetFinishRaceTime() / 60;
		int seconds3 = (int) finishedKarts[2].GetComponent<Timer>().GetFinishRaceTime() % 60;
		int millis3 = (int) (finishedKarts[2].GetComponent<Timer>().GetFinishRaceTime() * 1000.0f) % 1000;
		ThirdFinishedTime = string.Format ("{0:00}:{1:00}:{2:000}", minutes3, seconds3, millis3);			
		ThirdTime.text = ThirdFinishedTime;
		ThirdTime.Commit();
		ThirdName.text = finishedKarts[2].GetComponent<Timer>().PlayerName;
		ThirdName.Commit();
		ThirdObject.SetActive (true);
		ThirdPosObject.SetActive (true);
	}
	
	/// <summary>
	/// The same steps for fourth place, with finishedKarts[3].
	/// </summary>
	void SetResults4 ()
	{
		string finished = finishedKarts[3].name;
		Pos4Total.text = "(" + Pos4Tot.ToString() + ")";
		PlayerPrefs.SetFloat (finished + "Points", Pos4Tot);
		int minutes4 = (int) finishedKarts[3].GetComponent<Timer>().GetFinishRaceTime() / 60;
		int seconds4 = (int) finishedKarts[3].GetComponent<Timer>().GetFinishRaceTime() % 60;
		int millis4 = (int) (finishedKarts[3].GetComponent<Timer>().GetFinishRaceTime() * 1000.0f) % 1000;
		FourthFinishedTime = string.Format ("{0:00}:{1:00}:{2:000}", minutes4, seconds4, millis4);			
		FourthTime.text = FourthFinishedTime;
		FourthTime.Commit();
		FourthName.text = finishedKarts[3].GetComponent<Timer>().PlayerName;
		FourthName.Commit();
		FourthObject.SetActive (true);
		FourthPosObject.SetActive (true);
	}
	
	/// <summary>
	/// The same steps for fifth place, with finishedKarts[4].
	/// </summary>
	void SetResults5 ()
	{
		string finished = finishedKarts[4].name;
		Pos5Total.text = "(" + Pos5Tot.ToString() + ")";
		PlayerPrefs.SetFloat (finished + "Points", Pos5Tot);
		int minutes5 = (int) finishedKarts[4].GetComponent<Timer>().GetFinishRaceTime() / 60;
		int seconds5 = (int) finishedKarts[4].GetComponent<Timer>().GetFinishRaceTime() % 60;
		int millis5 = (int) (finishedKarts[4].GetComponent<Timer>().GetFinishRaceTime() * 1000.0f) % 1000;
		FifthFinishedTime = string.Format ("{0:00}:{1:00}:{2:000}", minutes5, seconds5, millis5);			
		FifthTime.text = FifthFinishedTime;
		FifthTime.Commit();
		FifthName.text = finishedKarts[4].GetComponent<Timer>().PlayerName;
		FifthName.Commit();
		FifthObject.SetActive (true);
		FifthPosObject.SetActive (true);
	}
	
	/// <summary>
	/// The same steps for sixth place, with finishedKarts[5].
	/// </summary>
	void SetResults6 ()
	{
		string finished = finishedKarts[5].name;
		Pos6Total.text = "(" + Pos6Tot.ToString() + ")";
		PlayerPrefs.SetFloat (finished + "Points", Pos6Tot);
		int minutes6 = (int) finishedKarts[5].GetComponent<Timer>().GetFinishRaceTime() / 60;
		int seconds6 = (int) finishedKarts[5].GetComponent<Timer>().GetFinishRaceTime() % 60;
		int millis6 = (int) (finishedKarts[5].GetComponent<Timer>().GetFinishRaceTime() * 1000.0f) % 1000;
		SixthFinishedTime = string.Format ("{0:00}:{1:00}:{2:000}", minutes6, seconds6, millis6);			
		SixthTime.text = SixthFinishedTime;
		SixthTime.Commit();
		SixthName.text = finishedKarts[5].GetComponent<Timer>().PlayerName;
		SixthName.Commit();
		SixthObject.SetActive (true);
		SixthPosObject.SetActive (true);
	}
	
	/// <summary>
	/// The same steps for seventh place, with finishedKarts[6].
	/// </summary>
	void SetResults7 ()
	{
		string finished = finishedKarts[6].name;
		Pos7Total.text = "(" + Pos7Tot.ToString() + ")";
		PlayerPrefs.SetFloat (finished + "Points", Pos7Tot);
		int minutes7 = (int) finishedKarts[6].GetComponent<Timer>().GetFinishRaceTime() / 60;
		int seconds7 = (int) finishedKarts[6].GetComponent<Timer>().GetFinishRaceTime() % 60;
		int millis7 = (int) (finishedKarts[6].GetComponent<Timer>().GetFinishRaceTime() * 1000.0f) % 1000;
		SeventhFinishedTime = string.Format ("{0:00}:{1:00}:{2:000}", minutes7, seconds7, millis7);			
		SeventhTime.text = SeventhFinishedTime;
		SeventhTime.Commit();
		SeventhName.text = finishedKarts[6].GetComponent<Timer>().PlayerName;
		SeventhName.Commit();
		SeventhObject.SetActive (true);
		SeventhPosObject.SetActive (true);
	}
	
	/// <summary>
	/// The same steps for eighth place, with finishedKarts[7], the last place Finished2 checks.
	/// </summary>
	void SetResults8 ()
	{
		string finished = finishedKarts[7].name;
		Pos8Total.text = "(" + Pos8Tot.ToString() + ")";
		PlayerPrefs.SetFloat (finished + "Points", Pos8Tot);
		int minutes8 = (int) finishedKarts[7].GetComponent<Timer>().GetFinishRaceTime() / 60;
		int seconds8 = (int) finishedKarts[7].GetComponent<Timer>().GetFinishRaceTime() % 60;
		int millis8 = (int) (finishedKarts[7].GetComponent<Timer>().GetFinishRaceTime() * 1000.0f) % 1000;
		EightFinishedTime = string.Format ("{0:00}:{1:00}:{2:000}", minutes8, seconds8, millis8);			
		EightTime.text = EightFinishedTime;
		EightTime.Commit();
		EightName.text = finishedKarts[7].GetComponent<Timer>().PlayerName;
		EightName.Commit();
		EightObject.SetActive (true);
		EightPosObject.SetActive (true);
	}
	
	/// <summary>
	/// While settings are open, pushes the slider values into audio, steering and control alpha
	/// each frame as a live preview. It then handles Escape, re-ranks the karts, awards points and
	/// updates the end-of-race buttons.
	/// </summary>
	void Update ()
	{		
		if (SettingsOn)
		{
			SetLayoutSprites ();
			volume = VolumeValue.Value;
			// The "P0" format shows a whole-number percentage, for example 0.8 as 80 %.
			VolumeText.text = volume.ToString("P0");
			AudioListener.volume = volume;
			sensitive = Mathf.Clamp(SensitiveValue.Value, 0f, 1f);
			SensitiveText.text = Mathf.Clamp(SensitiveValue.Value * 32, 14.4f, 32f).ToString("0 deg.");
			SensitiveBar.Value = sensitive;
			// Writes the clamped value back so the slider can't rest outside 0–1.
			SensitiveValue.Value = sensitive;
			P1.GetComponent<CarController>().maxSteerAngle = Mathf.Clamp(SensitiveValue.Value * 32, 14.4f, 32f);
			transparency = TransparencyValue.Value;
			TransparencyText.text = transparency.ToString("P0");

			for(int i = 0; i < transparencyObjects.Count; i++)
			{
				transparencyObjects[i].GetComponent<ETCButton>().normalColor = new Color(255, 255, 255, transparency);
				transparencyObjects[i].GetComponent<Image>().color = new Color(255, 255, 255, transparency);
			}
			
			transPreview.GetComponent<tk2dSlicedSprite>().color = new Color(255, 255, 255, transparency);
			
			// If both toggles are on, Layout1 wins.
			if (LayoutToggle1.IsOn)
			{
				Layout = "Layout1";
			}
			
			else if (LayoutToggle2.IsOn)
			{
				Layout = "Layout2";
			}
		}
		
		// Escape opens the exit menu only during the race and only when no other menu is open.
		if (Input.GetKeyDown (KeyCode.Escape) && !finished && !SettingsOn && !ExitOn)
		{
			TouchOff();

			for (int i = 0; i < exitMenuObjects.Length; i++)
			{
				StartCoroutine(UtilityMethod.fadeIn(exitMenuObjects[i], FadingSpeed));	
			}
			
			for (int i = 0; i < exitMenuTextObjects.Length; i++)
			{
				StartCoroutine(UtilityMethod.fadeIn(exitMenuTextObjects[i], FadingSpeed));	
			}
			
			controls.HideAll();
			ExitMenu.SetActive (true);
			TouchOn();
			PauseGame ();
		}
		
		// Race order: more completed laps first, then more waypoint progress. Two karts on lap 3
		// at 540 and 610 put the 610 kart ahead, and any kart on lap 4 comes before both.
		sortedKarts = Karts.OrderByDescending (go => go.GetComponent<Timer>().GetLapCount()).ThenByDescending (go => go.GetComponent<WaypointProgressTracker>().progressDistance).ToList ();
		sortedStandings = Karts.OrderByDescending (go => go.GetComponent<Timer>().points).ToList ();
		Finished2 ();
		
		// Once every kart has finished, the next race and final results buttons are enabled and
		// the end counter is stopped and hidden.
		if (finishedKarts.Count == Karts.Count())
		{
			NextRaceButton.collider.enabled = true;
			NextRaceButtonDisabled.gameObject.SetActive (false);
			FinalResultsButtonDisabled.gameObject.SetActive (false);
			CancelInvoke("EndCounter");
			EndCounterObj.SetActive (false);
			TouchOn();
		}
		
		else if (finishedKarts.Contains(GameObject.Find ("P1")) && EndCountOn == false)
		{
			// The player's kart finished while others are still racing. The buttons are enabled
			// and the end counter is started once.
			NextRaceButton.collider.enabled = true;
			NextRaceButtonDisabled.gameObject.SetActive (false);
			FinalResultsButtonDisabled.gameObject.SetActive (false);
			EndCountOn = true;
			
			if (finishedKarts.Count != Karts.Count())
			{
				EndCounterObj.SetActive (true);
				InvokeRepeating("EndCounter", 0.0f, 3.0f);
			}
		}
	}
	
	/// <summary>
	/// Shows the next race menu in place of the HUD and on-screen controls, fading each piece in.
	/// </summary>
	void P1Finish()
	{
		for (int i = 0; i < nextRaceMenuObjects.Length; i++)
		{
			StartCoroutine(UtilityMethod.fadeIn(nextRaceMenuObjects[i], FadingSpeed));	
		}
		
		for (int i = 0; i < nextRaceMenuTextObjects.Length; i++)
		{
			StartCoroutine(UtilityMethod.fadeIn(nextRaceMenuTextObjects[i], FadingSpeed));	
		}
		
		PlayerHUD.SetActive (false);
		controls.HideAll();
		NextRaceMenu.SetActive (true);
		TouchOn();
	}
	
	/// <summary>
	/// InvokeRepeating runs on scaled time, so at the time scale of 3 that FinishRace sets, the
	/// 3-second repeat is about one real second. Because EndSeconds drops by exactly 1 from a whole
	/// number, the comparison with 0 is met.
	/// </summary>
	void EndCounter()
	{
		TouchOff();
		EndSeconds = EndSeconds - 1;
		EndCounterText.text = EndSeconds.ToString();	
		
		if (EndSeconds == 0)
		{
			CancelInvoke("EndCounter");
			EndCounterObj.SetActive (false);
			TouchOn();
		}
	}

	/// <summary>
	/// Countdown tick, called every second from Start. Each tick re-finds the karts, reapplies
	/// difficulty and numbers the karts 1 to N in the order they were found. Until the count
	/// reaches 0 every kart's AI or user control is kept off. At 0 the repeat is cancelled, control
	/// is enabled, and each kart's Timer is started.
	/// </summary>
	void StartRace ()
	{
		Karts = GameObject.FindGameObjectsWithTag("Car");
		SetDifficulty();
		
		for (int i = 0; i < Karts.Length; i++) 
		{
		    Karts[i].GetComponent<Timer>().KartNumber = i + 1;
		}
		
		Seconds = Seconds - 1;
		
		if (Seconds == 0) 
		{
			CancelInvoke("StartRace");
			controls.BtnReset.enabled = true;
			
			for (int i = 0; i < Karts.Count(); i++)
			{
				// Karts flagged as computer get AI control; all others get user input.
				if (Karts[i].tag == "Car" && Karts[i].GetComponent<CarController>().computer == true)
				{
					Karts[i].GetComponent<CarAIControl>().enabled = true;	
				}
				
				else 
				{
					Karts[i].GetComponent<CarUserControl>().enabled = true;	
				}	
				
				Karts[i].GetComponent<Timer>().SetRaceStart ();
			}
		}
		
		else
		{
			for (int i = 0; i < Karts.Count(); i++)
			{
				if (Karts[i].tag == "Car" && Karts[i].GetComponent<CarController>().computer == true)
				{
					Karts[i].GetComponent<CarAIControl>().enabled = false;	
				}
				
				else 
				{
					Karts[i].GetComponent<CarUserControl>().enabled = false;	
				}	
			}
		}

		// The number shown is replaced by the English text on the first tick (4 or more) and on
		// the last (0).
		Counter.text = Seconds.ToString();
		
        if (Seconds >= 4) 
		{
			if (Language == "ENG")
			{
				Counter.text = "GET READY!!";
			}
			
			GetReadySound.Play();
        }
		
		else 
		{
			CountSound.Play();
        }
		
		if (Seconds == 0) 
		{
			if (Language == "ENG")
			{
				Counter.text = "GO!!";
			}
			GoSound.Play();
			// Turns the counter green for "GO!!" before it fades out over half a second.
			Counter.color2 = new Color(0, 255, 0, 255);
			StartCoroutine(UtilityMethod.fadeOut(Counter, 0.5f));
        }
    }

	/// <summary>
	/// Lap count of the current race leader, or 0 before Update has ranked any karts.
	/// </summary>
	public int GetLapCounter()
	{
		if (sortedKarts.Count > 0)
		{
			return sortedKarts[0].GetComponent<Timer>().GetLapCount();
		}
		
		return 0;
	}
	
	/// <summary>
	/// Records a car crossing the finish. It appends the car to finishedKarts, which fixes its
	/// place, lowers its Timer lapCount by one, then stops the car's racing components. The
	/// player's "P1" also opens the next race menu, mutes all car audio and hands the car to AI
	/// with no target.
	/// </summary>
	public void FinishRace(GameObject car) 
	{
		finishedKarts.Add (car);
		car.GetComponent<Timer>().lapCount = car.GetComponent<Timer>().lapCount - 1;
		
		if (car.name == "P1" && car.GetComponent<CarController>().player)
		{
			P1Finish();
			
			car.GetComponent<CarAudio>().disableAudio = true;
			
			for (int o = 0; o < Karts.Count(); o++)
			{
				Karts[o].GetComponent<CarAudio>().disableAudio = true;
			}
			
			car.GetComponent<CarUserControl>().enabled = false;
			car.GetComponent<CarAIControl>().enabled = true;
			
			car.GetComponent<CarAIControl>().SetTarget(null);
			
			car.GetComponent<Timer>().selected = false;
			
			car.GetComponent<Timer>().finished = true;
			
			car.GetComponent<Timer>().raceStarted = false;
			
			car.GetComponent<CarSelfRighting>().enabled = false;
			
			car.GetComponent<RespawnPlayer>().enabled = false;
			
			car.GetComponent<WaypointProgressTracker>().enabled = false;
			
			// The fastest lap is read before the car's Timer is disabled below.
			FastestTime.text = car.GetComponent<Timer>().bestTimeString;
			
			car.GetComponent<Timer>().enabled = false;
			
			Wheel[] wheels = car.GetComponentsInChildren<Wheel>();

			for (int i = 0; i < wheels.Count(); i++) 
			{
				wheels[i].enabled = false;
			}
			
			finished = true;
			EndRace.Play ();
			
			// P1 has just been added to finishedKarts, so this speeds the rest of the race up to
			// three times normal.
			if (finishedKarts.Count >= 1 && finishedKarts.Contains(P1)) 
			{
				Time.timeScale = 3f;
			}
			
			else 
			{
				Time.timeScale = timeScale;
			}
		}

		else if (car.tag == "Car" && car.GetComponent<CarController>().computer == true) 
		{
			car.GetComponent<CarAudio>().disableAudio = true;
			car.GetComponent<Timer>().selected = false;
			car.GetComponent<CarAIControl>().SetTarget(null);
			car.GetComponent<Timer>().finished = true;
			car.GetComponent<Timer>().raceStarted = false;
			car.GetComponent<Timer>().enabled = false;
			car.GetComponent<CarSelfRighting>().enabled = false;
			car.GetComponent<RespawnPlayer>().enabled = false;	
			car.GetComponent<WaypointProgressTracker>().enabled = false;
			
			Wheel[] wheels = car.GetComponentsInChildren<Wheel>();

			for (int i = 0; i < wheels.Count(); i++) 
			{
				wheels[i].enabled = false;
			}
        }
		
		// Compares the finish count as text with PlayerCount. For example, "3" when three karts
		// are in, which returns the game to the normal race speed.
		if (finishedKarts.Count.ToString() == PlayerCount)
		{
			Time.timeScale = timeScale;
		}
	}
	
	public string GetTrackName ()
	{
		return trackName;
	}
	
	/// <summary>
	/// Returns the ranking built in Update, which refreshes it every frame.
	/// </summary>
	public List<GameObject> GetSortedKarts ()
	{
		return sortedKarts;
	}
	
	/// <summary>
	/// Copies the season state into the Saved* keys that a loaded season reads: the point totals,
	/// difficulty, track list, vehicle, lap count, player count, name and track count. It also sets
	/// "SeasonSaved" true and "SeasonLoaded" false.
	/// </summary>
	private void SaveSeason()
	{
		PlayerPrefsX.SetBool ("SeasonSaved", true);
		PlayerPrefs.SetFloat ("SavedP1Points", P1Points);
		PlayerPrefs.SetFloat ("SavedP2Points", P2Points);
		PlayerPrefs.SetFloat ("SavedP3Points", P3Points);
		PlayerPrefs.SetFloat ("SavedP4Points", P4Points);
		PlayerPrefs.SetFloat ("SavedP5Points", P5Points);
		PlayerPrefs.SetFloat ("SavedP6Points", P6Points);
		PlayerPrefs.SetFloat ("SavedP7Points", P7Points);
		PlayerPrefs.SetFloat ("SavedP8Points", P8Points);
		PlayerPrefs.SetInt ("SavedDifficulty", PlayerPrefs.GetInt ("Difficulty"));
		string[] tracklist = TrackList;
		PlayerPrefsX.SetStringArray ("SavedTrackList", tracklist);
		PlayerPrefs.SetString ("SavedVehicle", PlayerPrefs.GetString ("VEHICLE"));
		PlayerPrefs.SetInt ("SavedLapCount", MaximumLaps);
		PlayerPrefs.SetString ("SavedPlayerCount", PlayerCount);
		PlayerPrefs.SetString ("SavedPlayerName", userName);
		PlayerPrefs.SetInt ("SavedTrackCount", trackCount);
		PlayerPrefsX.SetBool("SeasonLoaded", false);
	}
}

/*
 * Shows the lap time, best lap, lap count and position of the racer object named P1 on tk2d text
 * meshes, refreshing them every frame from that object's Timer component. Awake finds the
 * MainController by tag so that Start can read the racer count and lap limit from it. Start then
 * looks up racers P1 to P8 by name and seeds their time strings with zero. Update passes each
 * racer it found to UpdateTimes. Only P1 is passed with text meshes, so the other racers' timers
 * are read and formatted but nothing of theirs is displayed.
 */
using UnityEngine;

public class HUD : MonoBehaviour {

/// <summary>
/// Text meshes for racer P1, set in the Inspector. UpdateTimes writes lap time, best time, lap
/// count and position every frame, while the lap limit and racer count meshes are filled once in
/// Start.
/// </summary>
public tk2dTextMesh P1LapTimeText;
public tk2dTextMesh P1BestTimeText;
public tk2dTextMesh P1LapText;
public tk2dTextMesh P1MaxLapText;
public tk2dTextMesh P1PosText;
public tk2dTextMesh P1RacersText;
/// <summary>
/// Racer objects, overwritten in Start by a scene lookup on the names P1 to P8. A name missing from
/// the scene leaves the field null and Update skips it. P1 is passed to UpdateTimes without a null
/// check, so an object named P1 must exist.
/// </summary>
public GameObject P1;
private string P1Control;
/// <summary>
/// Per-racer strings use the mm:ss:mmm text form, and Update hands them to UpdateTimes as
/// arguments.
/// </summary>
public string P1FullTime;
public string P1LapTime;
public string P1BestTime;
public int P1Position;
public int P1LapCount;
public string P1MaxLaps;
public string P1LastLapTime;
public string P1TotalTime;
public GameObject P2;
private string P2FullTime;
private string P2LapTime;
private string P2BestTime;
private int P2Position;
private int P2LapCount;
private string P2MaxLaps;
private string P2LastLapTime;
private string P2TotalTime;
public GameObject P3;
private string P3FullTime;
private string P3LapTime;
private string P3BestTime;
private int P3Position;
private int P3LapCount;
private string P3MaxLaps;
private string P3LastLapTime;
private string P3TotalTime;
public GameObject P4;
private string P4FullTime;
private string P4LapTime;
private string P4BestTime;
private int P4Position;
private int P4LapCount;
private string P4MaxLaps;
private string P4LastLapTime;
private string P4TotalTime;
public GameObject P5;
private string P5FullTime;
private string P5LapTime;
private string P5BestTime;
private int P5Position;
private int P5LapCount;
private string P5MaxLaps;
private string P5LastLapTime;
private string P5TotalTime;
public GameObject P6;
private string P6FullTime;
private string P6LapTime;
private string P6BestTime;
private int P6Position;
private int P6LapCount;
private string P6MaxLaps;
private string P6LastLapTime;
private string P6TotalTime;
public GameObject P7;
private string P7FullTime;
private string P7LapTime;
private string P7BestTime;
private int P7Position;
private int P7LapCount;
private string P7MaxLaps;
private string P7LastLapTime;
private string P7TotalTime;
public GameObject P8;
private string P8FullTime;
private string P8LapTime;
private string P8BestTime;
private int P8Position;
private int P8LapCount;
private string P8MaxLaps;
private string P8LastLapTime;
private string P8TotalTime;

/// <summary>
/// Racer count as text, copied from MainController.PlayerCount in Start and shown unchanged on
/// P1RacersText.
/// </summary>
private string driverAmount;

/// <summary>
/// Lap limit copied from MainController.MaximumLaps in Start and shown once on P1MaxLapText.
/// </summary>
private int maxLaps;

private MainController mainController;

/// <summary>
/// Awake runs before any Start, so mainController is ready when Start reads the racer count and lap
/// limit. An object tagged MainController carrying that component must be in the scene or this
/// lookup fails.
/// </summary>
private void Awake(){
    mainController = GameObject.FindGameObjectWithTag ("MainController").GetComponent<MainController>();
}

// Use this for initialization
void Start () {
        // Lookups by name happen only here, so a racer created after Start is never picked up by
        // Update.
        P1 = GameObject.Find ("P1");
        P2 = GameObject.Find("P2");
        P3 = GameObject.Find("P3");
        P4 = GameObject.Find("P4");
        P5 = GameObject.Find("P5");
        P6 = GameObject.Find("P6");
        P7 = GameObject.Find("P7");
        P8 = GameObject.Find("P8");

        // Every time argument is 0, so each string becomes "00:00:000", the same form UpdateTimes
        // produces.
        P1Position = 0;
        P1FullTime = string.Format("{0:00}:{1:00}:{2:000}", 0 / 60, 0 % 60, (0 * 1000) % 1000);
        P1BestTime = string.Format("{0:00}:{1:00}:{2:000}", 0 / 60, 0 % 60, (0 * 1000) % 1000);
        P1LapTime = string.Format("{0:00}:{1:00}:{2:000}", 0 / 60, 0 % 60, (0 * 1000) % 1000);

        P2Position = 0;
        P2FullTime = string.Format("{0:00}:{1:00}:{2:000}", 0 / 60, 0 % 60, (0 * 1000) % 1000);
        P2BestTime = string.Format("{0:00}:{1:00}:{2:000}", 0 / 60, 0 % 60, (0 * 1000) % 1000);
        P2LapTime = string.Format("{0:00}:{1:00}:{2:000}", 0 / 60, 0 % 60, (0 * 1000) % 1000);

        P3Position = 0;
        P3FullTime = string.Format("{0:00}:{1:00}:{2:000}", 0 / 60, 0 % 60, (0 * 1000) % 1000);
        P3BestTime = string.Format("{0:00}:{1:00}:{2:000}", 0 / 60, 0 % 60, (0 * 1000) % 1000);
        P3LapTime = string.Format("{0:00}:{1:00}:{2:000}", 0 / 60, 0 % 60, (0 * 1000) % 1000);

        P4Position = 0;
        P4FullTime = string.Format("{0:00}:{1:00}:{2:000}", 0 / 60, 0 % 60, (0 * 1000) % 1000);
        P4BestTime = string.Format("{0:00}:{1:00}:{2:000}", 0 / 60, 0 % 60, (0 * 1000) % 1000);
        P4LapTime = string.Format("{0:00}:{1:00}:{2:000}", 0 / 60, 0 % 60, (0 * 1000) % 1000);

        P5Position = 0;
        P5FullTime = string.Format("{0:00}:{1:00}:{2:000}", 0 / 60, 0 % 60, (0 * 1000) % 1000);
        P5BestTime = string.Format("{0:00}:{1:00}:{2:000}", 0 / 60, 0 % 60, (0 * 1000) % 1000);
        P5LapTime = string.Format("{0:00}:{1:00}:{2:000}", 0 / 60, 0 % 60, (0 * 1000) % 1000);

        P6Position = 0;
        P6FullTime = string.Format("{0:00}:{1:00}:{2:000}", 0 / 60, 0 % 60, (0 * 1000) % 1000);
        P6BestTime = string.Format("{0:00}:{1:00}:{2:000}", 0 / 60, 0 % 60, (0 * 1000) % 1000);
        P6LapTime = string.Format("{0:00}:{1:00}:{2:000}", 0 / 60, 0 % 60, (0 * 1000) % 1000);


        P7Position = 0;
        P7FullTime = string.Format("{0:00}:{1:00}:{2:000}", 0 / 60, 0 % 60, (0 * 1000) % 1000);
        P7BestTime = string.Format("{0:00}:{1:00}:{2:000}", 0 / 60, 0 % 60, (0 * 1000) % 1000);
        P7LapTime = string.Format("{0:00}:{1:00}:{2:000}", 0 / 60, 0 % 60, (0 * 1000) % 1000);

        P8Position = 0;
        P8FullTime = string.Format("{0:00}:{1:00}:{2:000}", 0 / 60, 0 % 60, (0 * 1000) % 1000);
        P8BestTime = string.Format("{0:00}:{1:00}:{2:000}", 0 / 60, 0 % 60, (0 * 1000) % 1000);
        P8LapTime = string.Format("{0:00}:{1:00}:{2:000}", 0 / 60, 0 % 60, (0 * 1000) % 1000);

        // Both values are read once, so later changes on MainController do not reach the HUD.
        driverAmount = mainController.PlayerCount;
        maxLaps = mainController.MaximumLaps;

        // Only P1's HUD shows the racer count and lap limit, and Update never refreshes them.
        P1RacersText.text = driverAmount;
        P1MaxLapText.text = maxLaps.ToString ();

}


/// <summary>
/// Reads one racer's Timer and turns its seconds into minutes, seconds and milliseconds. The racer
/// must carry a Timer component. The four text meshes must be either all supplied or all null,
/// because only laptimetext is checked before all four are written.
/// </summary>
private void UpdateTimes(GameObject player, string laptime, string besttime, int lapcount, int position, string totaltime, tk2dTextMesh laptimetext, tk2dTextMesh besttimetext, tk2dTextMesh laptext, tk2dTextMesh postext)
{
    // For example, a lapTime of 75.25 gives 75 / 60 = 1, 75 % 60 = 15 and 75250 % 1000 = 250,
    // which formats as "01:15:250". Minutes past 99 simply print with more digits.
    laptime = string.Format("{0:00}:{1:00}:{2:000}", (int)(player.GetComponent<Timer>().lapTime) / 60, (int)(player.GetComponent<Timer>().lapTime) % 60, (int)(player.GetComponent<Timer>().lapTime * 1000) % 1000);
    // While the Timer's lapCount is below 2, the best time shows zeros instead of bestTime.
    if (player.GetComponent<Timer>().lapCount < 2)
    {
        besttime = string.Format("{0:00}:{1:00}:{2:000}", 00, 00, 000);

    }
    else
    {
        besttime = string.Format("{0:00}:{1:00}:{2:000}", (int)(player.GetComponent<Timer>().bestTime) / 60, (int)(player.GetComponent<Timer>().bestTime) % 60, (int)(player.GetComponent<Timer>().bestTime * 1000) % 1000);
    }
    lapcount = player.GetComponent<Timer>().lapCount;
    position = player.GetComponent<Timer>().position;
   
    // Total race time uses the same conversion on fullTime, but it is not written to any text
    // mesh.
    totaltime = string.Format("{0:00}:{1:00}:{2:000}", (int)(player.GetComponent<Timer>().fullTime) / 60, (int)(player.GetComponent<Timer>().fullTime) % 60, (int)(player.GetComponent<Timer>().fullTime * 1000) % 1000);

    // A check to ensure the Player's timers don't update to N/A if THEIR HUD Isn't being used.
    if (laptimetext != null)
    {
        // Lap count and position are shown as plain integers taken straight from the Timer.
        laptimetext.text = laptime;
        besttimetext.text = besttime;
        laptext.text = lapcount.ToString();
        postext.text = position.ToString();
    }
}


/// <summary>
/// Runs every frame. P1 is always updated, and P2 to P8 only when Start found them.
/// </summary>
public void Update() {
        UpdateTimes(P1, P1LapTime, P1BestTime, P1LapCount, P1Position, P1TotalTime, P1LapTimeText, P1BestTimeText, P1LapText, P1PosText);
        if (P2 != null) {
            UpdateTimes(P2, P2LapTime, P2BestTime, P2LapCount, P2Position, P2TotalTime,null, null, null, null);
        }
        if (P3 != null) {
            UpdateTimes(P3, P3LapTime, P3BestTime, P3LapCount, P3Position, P3TotalTime, null, null, null, null);
        }
        if (P4 != null) {
            UpdateTimes(P4, P4LapTime, P4BestTime, P4LapCount, P4Position, P4TotalTime,null, null, null, null);
        }
        if (P5 != null) {
            UpdateTimes(P5, P5LapTime, P5BestTime, P5LapCount, P5Position, P5TotalTime, null, null, null, null);
        }
        if (P6 != null) {
            UpdateTimes(P6, P6LapTime, P6BestTime, P6LapCount, P6Position, P6TotalTime,null, null, null, null);
        }
        if (P7 != null) {
            UpdateTimes(P7, P7LapTime, P7BestTime, P7LapCount, P7Position, P7TotalTime,null, null, null, null);
        }
        if (P8 != null) {
            UpdateTimes(P8, P8LapTime, P8BestTime, P8LapCount, P8Position, P8TotalTime, null, null, null, null);
        }
    }

}

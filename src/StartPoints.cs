/*
 * Spawns one to eight player vehicles into the scene when this component wakes, choosing the
 * prefabs from two saved settings. Awake copies the saved "VEHICLE" string into VehicleType and
 * then calls LoadPrefab. LoadPrefab reads the saved "PlayerCount" string and, for a count N from
 * "1" to "8", loads prefabs P1 through PN from the Resources folder named after the vehicle type.
 * Each copy is placed at the position and rotation of the start point with the same number,
 * renamed "P1" through "PN", and stored in the matching public player field. Any count outside "1"
 * to "8" spawns nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A scene component whose inspector slots supply the start points. After spawning, its public
/// player slots point at the created vehicles, so any script holding a reference to this component
/// can reach them. All work happens in Awake and in the public LoadPrefab; nothing here runs per
/// frame.
/// </summary>
public class StartPoints : MonoBehaviour
{
    /// <summary>
    /// Public slot for player 1. LoadPrefab overwrites it with the spawned copy, replacing any
    /// object assigned in the inspector. Slots numbered above the saved player count are never
    /// written. With a count of "3", for example, player4 to player8 keep whatever they held
    /// before, which is null unless they were set in the inspector.
    /// </summary>
    public GameObject player1;
    /// <summary>
    /// Written only when the saved count is "2" or higher; for a count of "1" it keeps its earlier
    /// value.
    /// </summary>
    public GameObject player2;
    public GameObject player3;
    public GameObject player4;
    public GameObject player5;
    public GameObject player6;
    public GameObject player7;
    /// <summary>
    /// Written only by the "8" branch, so it changes only when all eight players are spawned.
    /// </summary>
    public GameObject player8;
    /// <summary>
    /// Working references to the objects created by the current LoadPrefab call; each one is
    /// renamed and then copied into its public field. They are not reset at the start of a call.
    /// After a second call with a smaller count, the higher-numbered ones still refer to copies
    /// made by the earlier call.
    /// </summary>
    GameObject newPlayer1;
    GameObject newPlayer2;
    GameObject newPlayer3;
    GameObject newPlayer4;
    GameObject newPlayer5;
    GameObject newPlayer6;
    GameObject newPlayer7;
    GameObject newPlayer8;
    /// <summary>
    /// Spawn position and facing for player 1. Every branch reads startPoint1, so it has to be
    /// assigned for any count. Start point n is read only when the count is at least n; with a
    /// count of "2", only startPoint1 and startPoint2 are used.
    /// </summary>
    public Transform startPoint1;
    public Transform startPoint2;
    public Transform startPoint3;
    public Transform startPoint4;
    /// <summary>
    /// Read only for counts of "5" and above; a scene that never spawns five or more players leaves
    /// it unused.
    /// </summary>
    public Transform startPoint5;
    public Transform startPoint6;
    public Transform startPoint7;
    /// <summary>
    /// Read only by the "8" branch.
    /// </summary>
    public Transform startPoint8;
    /// <summary>
    /// Selects the Resources folder and prefab-name suffix for every spawned player. Awake
    /// overwrites this with the saved "VEHICLE" value before spawning, so a value typed in the
    /// inspector does not reach LoadPrefab through Awake. LoadPrefab compares it with C# string
    /// equality, which is exact and case-sensitive; "tractor" does not select the "TRACTOR"
    /// prefabs.
    /// </summary>
    public string VehicleType = string.Empty;
    /// <summary>
    /// Instantiates the player vehicles for the saved count and the current VehicleType. It first
    /// picks the count branch, then the vehicle-type block inside it, then renames the copies and
    /// publishes them to the player fields. Each call creates new objects; it does not destroy
    /// anything spawned by an earlier call. Calling it again therefore adds more vehicles and
    /// repoints the player fields at the newest ones.
    /// </summary>
    public void LoadPrefab()
    {
        // The count is stored as a string and matched as text, so "1" matches but "01" or " 1" do
        // not. PlayerPrefs.GetString returns an empty string for a missing key; in that case no
        // branch matches and the method returns without spawning. Each else-if reads the key
        // again, so a count of "8" reads it eight times before its branch runs.
        if(PlayerPrefs.GetString("PlayerCount") == "1")
        {
            // The six vehicle checks are separate ifs rather than an else-if chain. Because the
            // six literals all differ, at most one block runs for any VehicleType.
            if(VehicleType == "FORCLASSIC") 
            {
                // The path is "<type folder>/P<slot>_<type>" under a Resources folder; here it is
                // "FORCLASSIC/P1_FORCLASSIC". Instantiate places the copy at startPoint1's world
                // position and rotation, and startPoint1.transform is the same Transform as
                // startPoint1. The "as GameObject" cast turns the returned Object into a
                // GameObject reference, or null if the loaded asset is some other type.
                newPlayer1 = Instantiate(Resources.Load("FORCLASSIC/P1_FORCLASSIC"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
            }
            if(VehicleType == "FORNEW") 
            {
                // Same layout as the block above with "FORNEW" as both the folder name and the
                // prefab suffix.
                newPlayer1 = Instantiate(Resources.Load("FORNEW/P1_FORNEW"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
            }
            if(VehicleType == "FOROLD") 
            {
                newPlayer1 = Instantiate(Resources.Load("FOROLD/P1_FOROLD"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
            }
            if(VehicleType == "TRACTOR") 
            {
                // For example, VehicleType "TRACTOR" with a count of "1" loads
                // "TRACTOR/P1_TRACTOR" and places it at startPoint1.
                newPlayer1 = Instantiate(Resources.Load("TRACTOR/P1_TRACTOR"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
            }
            if(VehicleType == "MINOR") 
            {
                newPlayer1 = Instantiate(Resources.Load("MINOR/P1_MINOR"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
            }
            if(VehicleType == "MOTORBIKE") 
            {
                // The last of the six recognised vehicle types. Adding a new type means adding a
                // block like this one to every count branch, together with matching P1 to P8
                // prefabs in a Resources folder of that name.
                newPlayer1 = Instantiate(Resources.Load("MOTORBIKE/P1_MOTORBIKE"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
            }
            // Instantiate gives copies names ending in "(Clone)". Renaming to "P1" gives a fixed
            // name that does not depend on the prefab, so anything that looks the object up by
            // name finds the same name for every vehicle type.
            newPlayer1.name = "P1";
            // Publishes the new copy through the public slot; the private field and player1 now
            // refer to the same object.
            player1 = newPlayer1;
        }
        else if(PlayerPrefs.GetString("PlayerCount") == "2")
        {
            // Two-player branch: slot n always pairs prefab Pn with startPoint n. For "MINOR", for
            // example, P1_MINOR goes to startPoint1 and P2_MINOR to startPoint2.
            if(VehicleType == "FORCLASSIC") 
            {
                newPlayer1 = Instantiate(Resources.Load("FORCLASSIC/P1_FORCLASSIC"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                // The second player gets its own prefab asset, P2_FORCLASSIC, rather than a second
                // copy of P1. Each slot can therefore carry different settings, and every vehicle
                // folder needs one prefab per slot it is used for.
                newPlayer2 = Instantiate(Resources.Load("FORCLASSIC/P2_FORCLASSIC"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
            }
            if(VehicleType == "FORNEW") 
            {
                newPlayer1 = Instantiate(Resources.Load("FORNEW/P1_FORNEW"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("FORNEW/P2_FORNEW"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
            }
            if(VehicleType == "FOROLD") 
            {
                newPlayer1 = Instantiate(Resources.Load("FOROLD/P1_FOROLD"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("FOROLD/P2_FOROLD"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
            }
            // For VehicleType "TRACTOR" and a count of "2", this block creates TRACTOR/P1_TRACTOR
            // at startPoint1 and TRACTOR/P2_TRACTOR at startPoint2.
            if(VehicleType == "TRACTOR") 
            {
                newPlayer1 = Instantiate(Resources.Load("TRACTOR/P1_TRACTOR"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("TRACTOR/P2_TRACTOR"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
            }
            if(VehicleType == "MINOR") 
            {
                newPlayer1 = Instantiate(Resources.Load("MINOR/P1_MINOR"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("MINOR/P2_MINOR"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
            }
            if(VehicleType == "MOTORBIKE") 
            {
                newPlayer1 = Instantiate(Resources.Load("MOTORBIKE/P1_MOTORBIKE"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("MOTORBIKE/P2_MOTORBIKE"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
            }
            // Renaming happens after the type block, using whatever newPlayer1 and newPlayer2 hold
            // at that point, so it runs after the vehicles have been created.
            newPlayer1.name = "P1";
            newPlayer2.name = "P2";
            // Only player1 and player2 change here; player3 to player8 keep their earlier values.
            player1 = newPlayer1;
            player2 = newPlayer2;
        }
        else if(PlayerPrefs.GetString("PlayerCount") == "3")
        {
            // Three-player branch. It repeats the two-player pattern and adds prefab P3 at
            // startPoint3, which must therefore be assigned for this count.
            if(VehicleType == "FORCLASSIC") 
            {
                newPlayer1 = Instantiate(Resources.Load("FORCLASSIC/P1_FORCLASSIC"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("FORCLASSIC/P2_FORCLASSIC"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                // Third slot: prefab P3 of the chosen type at startPoint3's position and rotation.
                newPlayer3 = Instantiate(Resources.Load("FORCLASSIC/P3_FORCLASSIC"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
            }
            if(VehicleType == "FORNEW") 
            {
                newPlayer1 = Instantiate(Resources.Load("FORNEW/P1_FORNEW"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("FORNEW/P2_FORNEW"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("FORNEW/P3_FORNEW"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
            }
            if(VehicleType == "FOROLD") 
            {
                newPlayer1 = Instantiate(Resources.Load("FOROLD/P1_FOROLD"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("FOROLD/P2_FOROLD"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("FOROLD/P3_FOROLD"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
            }
            // With "TRACTOR" and a count of "3", the spawned objects come from P1_TRACTOR,
            // P2_TRACTOR and P3_TRACTOR, placed at start points 1, 2 and 3.
            if(VehicleType == "TRACTOR") 
            {
                newPlayer1 = Instantiate(Resources.Load("TRACTOR/P1_TRACTOR"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("TRACTOR/P2_TRACTOR"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("TRACTOR/P3_TRACTOR"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
            }
            if(VehicleType == "MINOR") 
            {
                newPlayer1 = Instantiate(Resources.Load("MINOR/P1_MINOR"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("MINOR/P2_MINOR"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("MINOR/P3_MINOR"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
            }
            if(VehicleType == "MOTORBIKE") 
            {
                newPlayer1 = Instantiate(Resources.Load("MOTORBIKE/P1_MOTORBIKE"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("MOTORBIKE/P2_MOTORBIKE"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("MOTORBIKE/P3_MOTORBIKE"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
            }
            // Renames in slot order; the names always match the slot numbers, not any property of
            // the prefab.
            newPlayer1.name = "P1";
            newPlayer2.name = "P2";
            newPlayer3.name = "P3";
            // Three slots are published. Slots 4 to 8 are left as they were, so code that walks
            // all eight player fields sees null or older objects past player3.
            player1 = newPlayer1;
            player2 = newPlayer2;
            player3 = newPlayer3;
        }
        else if(PlayerPrefs.GetString("PlayerCount") == "4")
        {
            // Four-player branch: prefabs P1 to P4 of the chosen type go to start points 1 to 4 in
            // slot order.
            if(VehicleType == "FORCLASSIC") 
            {
                newPlayer1 = Instantiate(Resources.Load("FORCLASSIC/P1_FORCLASSIC"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("FORCLASSIC/P2_FORCLASSIC"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("FORCLASSIC/P3_FORCLASSIC"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                // Fourth slot: P4 of the type at startPoint4, the highest start point read for a
                // count of "4".
                newPlayer4 = Instantiate(Resources.Load("FORCLASSIC/P4_FORCLASSIC"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
            }
            if(VehicleType == "FORNEW") 
            {
                newPlayer1 = Instantiate(Resources.Load("FORNEW/P1_FORNEW"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("FORNEW/P2_FORNEW"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("FORNEW/P3_FORNEW"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("FORNEW/P4_FORNEW"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
            }
            if(VehicleType == "FOROLD") 
            {
                newPlayer1 = Instantiate(Resources.Load("FOROLD/P1_FOROLD"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("FOROLD/P2_FOROLD"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("FOROLD/P3_FOROLD"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("FOROLD/P4_FOROLD"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
            }
            // A "4" count with "TRACTOR" creates four tractors, one per start point from 1 to 4.
            if(VehicleType == "TRACTOR") 
            {
                newPlayer1 = Instantiate(Resources.Load("TRACTOR/P1_TRACTOR"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("TRACTOR/P2_TRACTOR"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("TRACTOR/P3_TRACTOR"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("TRACTOR/P4_TRACTOR"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
            }
            if(VehicleType == "MINOR") 
            {
                newPlayer1 = Instantiate(Resources.Load("MINOR/P1_MINOR"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("MINOR/P2_MINOR"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("MINOR/P3_MINOR"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("MINOR/P4_MINOR"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
            }
            // Motorbike block for four players: MOTORBIKE/P1_MOTORBIKE to P4_MOTORBIKE at start
            // points 1 to 4.
            if(VehicleType == "MOTORBIKE") 
            {
                newPlayer1 = Instantiate(Resources.Load("MOTORBIKE/P1_MOTORBIKE"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("MOTORBIKE/P2_MOTORBIKE"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("MOTORBIKE/P3_MOTORBIKE"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("MOTORBIKE/P4_MOTORBIKE"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
            }
            // Gives the four copies the names P1 to P4, replacing the "(Clone)"-suffixed names
            // from Instantiate.
            newPlayer1.name = "P1";
            newPlayer2.name = "P2";
            newPlayer3.name = "P3";
            newPlayer4.name = "P4";
            // Publishes four slots; player5 to player8 are not written.
            player1 = newPlayer1;
            player2 = newPlayer2;
            player3 = newPlayer3;
            player4 = newPlayer4;
        }
        else if(PlayerPrefs.GetString("PlayerCount") == "5")
        {
            // Five-player branch: the same per-type layout extended to prefab P5 and startPoint5.
            if(VehicleType == "FORCLASSIC") 
            {
                newPlayer1 = Instantiate(Resources.Load("FORCLASSIC/P1_FORCLASSIC"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("FORCLASSIC/P2_FORCLASSIC"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("FORCLASSIC/P3_FORCLASSIC"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("FORCLASSIC/P4_FORCLASSIC"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
                // Fifth slot: startPoint5 is first read here, by counts "5" and higher.
                newPlayer5 = Instantiate(Resources.Load("FORCLASSIC/P5_FORCLASSIC"), startPoint5.position, startPoint5.transform.rotation) as GameObject;
            }
            if(VehicleType == "FORNEW") 
            {
                newPlayer1 = Instantiate(Resources.Load("FORNEW/P1_FORNEW"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("FORNEW/P2_FORNEW"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("FORNEW/P3_FORNEW"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("FORNEW/P4_FORNEW"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
                newPlayer5 = Instantiate(Resources.Load("FORNEW/P5_FORNEW"), startPoint5.position, startPoint5.transform.rotation) as GameObject;
            }
            if(VehicleType == "FOROLD") 
            {
                newPlayer1 = Instantiate(Resources.Load("FOROLD/P1_FOROLD"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("FOROLD/P2_FOROLD"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("FOROLD/P3_FOROLD"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("FOROLD/P4_FOROLD"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
                newPlayer5 = Instantiate(Resources.Load("FOROLD/P5_FOROLD"), startPoint5.position, startPoint5.transform.rotation) as GameObject;
            }
            // For "TRACTOR" and a count of "5", this block loads P1_TRACTOR to P5_TRACTOR from the
            // TRACTOR folder.
            if(VehicleType == "TRACTOR") 
            {
                newPlayer1 = Instantiate(Resources.Load("TRACTOR/P1_TRACTOR"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("TRACTOR/P2_TRACTOR"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("TRACTOR/P3_TRACTOR"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("TRACTOR/P4_TRACTOR"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
                newPlayer5 = Instantiate(Resources.Load("TRACTOR/P5_TRACTOR"), startPoint5.position, startPoint5.transform.rotation) as GameObject;
            }
            if(VehicleType == "MINOR") 
            {
                newPlayer1 = Instantiate(Resources.Load("MINOR/P1_MINOR"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("MINOR/P2_MINOR"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("MINOR/P3_MINOR"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("MINOR/P4_MINOR"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
                newPlayer5 = Instantiate(Resources.Load("MINOR/P5_MINOR"), startPoint5.position, startPoint5.transform.rotation) as GameObject;
            }
            // Motorbike block for five players; slot n again pairs MOTORBIKE/Pn_MOTORBIKE with
            // startPoint n.
            if(VehicleType == "MOTORBIKE") 
            {
                newPlayer1 = Instantiate(Resources.Load("MOTORBIKE/P1_MOTORBIKE"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("MOTORBIKE/P2_MOTORBIKE"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("MOTORBIKE/P3_MOTORBIKE"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("MOTORBIKE/P4_MOTORBIKE"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
                newPlayer5 = Instantiate(Resources.Load("MOTORBIKE/P5_MOTORBIKE"), startPoint5.position, startPoint5.transform.rotation) as GameObject;
            }
            // Renames the five copies P1 to P5 in slot order.
            newPlayer1.name = "P1";
            newPlayer2.name = "P2";
            newPlayer3.name = "P3";
            newPlayer4.name = "P4";
            newPlayer5.name = "P5";
            // Publishes five slots; player6 to player8 keep their earlier values.
            player1 = newPlayer1;
            player2 = newPlayer2;
            player3 = newPlayer3;
            player4 = newPlayer4;
            player5 = newPlayer5;
        }
        else if(PlayerPrefs.GetString("PlayerCount") == "6")
        {
            // Six-player branch, adding prefab P6 at startPoint6 to the five-player layout.
            if(VehicleType == "FORCLASSIC") 
            {
                newPlayer1 = Instantiate(Resources.Load("FORCLASSIC/P1_FORCLASSIC"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("FORCLASSIC/P2_FORCLASSIC"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("FORCLASSIC/P3_FORCLASSIC"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("FORCLASSIC/P4_FORCLASSIC"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
                newPlayer5 = Instantiate(Resources.Load("FORCLASSIC/P5_FORCLASSIC"), startPoint5.position, startPoint5.transform.rotation) as GameObject;
                // Sixth slot: startPoint6 is read only for counts "6" to "8".
                newPlayer6 = Instantiate(Resources.Load("FORCLASSIC/P6_FORCLASSIC"), startPoint6.position, startPoint6.transform.rotation) as GameObject;
            }
            if(VehicleType == "FORNEW") 
            {
                newPlayer1 = Instantiate(Resources.Load("FORNEW/P1_FORNEW"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("FORNEW/P2_FORNEW"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("FORNEW/P3_FORNEW"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("FORNEW/P4_FORNEW"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
                newPlayer5 = Instantiate(Resources.Load("FORNEW/P5_FORNEW"), startPoint5.position, startPoint5.transform.rotation) as GameObject;
                newPlayer6 = Instantiate(Resources.Load("FORNEW/P6_FORNEW"), startPoint6.position, startPoint6.transform.rotation) as GameObject;
            }
            if(VehicleType == "FOROLD") 
            {
                newPlayer1 = Instantiate(Resources.Load("FOROLD/P1_FOROLD"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("FOROLD/P2_FOROLD"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("FOROLD/P3_FOROLD"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("FOROLD/P4_FOROLD"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
                newPlayer5 = Instantiate(Resources.Load("FOROLD/P5_FOROLD"), startPoint5.position, startPoint5.transform.rotation) as GameObject;
                newPlayer6 = Instantiate(Resources.Load("FOROLD/P6_FOROLD"), startPoint6.position, startPoint6.transform.rotation) as GameObject;
            }
            // For "TRACTOR" with a count of "6", this block creates P1_TRACTOR to P6_TRACTOR at
            // start points 1 to 6.
            if(VehicleType == "TRACTOR") 
            {
                newPlayer1 = Instantiate(Resources.Load("TRACTOR/P1_TRACTOR"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("TRACTOR/P2_TRACTOR"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("TRACTOR/P3_TRACTOR"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("TRACTOR/P4_TRACTOR"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
                newPlayer5 = Instantiate(Resources.Load("TRACTOR/P5_TRACTOR"), startPoint5.position, startPoint5.transform.rotation) as GameObject;
                newPlayer6 = Instantiate(Resources.Load("TRACTOR/P6_TRACTOR"), startPoint6.position, startPoint6.transform.rotation) as GameObject;
            }
            if(VehicleType == "MINOR") 
            {
                newPlayer1 = Instantiate(Resources.Load("MINOR/P1_MINOR"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("MINOR/P2_MINOR"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("MINOR/P3_MINOR"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("MINOR/P4_MINOR"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
                newPlayer5 = Instantiate(Resources.Load("MINOR/P5_MINOR"), startPoint5.position, startPoint5.transform.rotation) as GameObject;
                newPlayer6 = Instantiate(Resources.Load("MINOR/P6_MINOR"), startPoint6.position, startPoint6.transform.rotation) as GameObject;
            }
            // Motorbike block for six players, one MOTORBIKE prefab per slot from P1 to P6.
            if(VehicleType == "MOTORBIKE") 
            {
                newPlayer1 = Instantiate(Resources.Load("MOTORBIKE/P1_MOTORBIKE"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("MOTORBIKE/P2_MOTORBIKE"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("MOTORBIKE/P3_MOTORBIKE"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("MOTORBIKE/P4_MOTORBIKE"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
                newPlayer5 = Instantiate(Resources.Load("MOTORBIKE/P5_MOTORBIKE"), startPoint5.position, startPoint5.transform.rotation) as GameObject;
                newPlayer6 = Instantiate(Resources.Load("MOTORBIKE/P6_MOTORBIKE"), startPoint6.position, startPoint6.transform.rotation) as GameObject;
            }
            // Renames the six copies P1 to P6.
            newPlayer1.name = "P1";
            newPlayer2.name = "P2";
            newPlayer3.name = "P3";
            newPlayer4.name = "P4";
            newPlayer5.name = "P5";
            newPlayer6.name = "P6";
            // Publishes six slots; player7 and player8 are not written.
            player1 = newPlayer1;
            player2 = newPlayer2;
            player3 = newPlayer3;
            player4 = newPlayer4;
            player5 = newPlayer5;
            player6 = newPlayer6;
        }
        else if(PlayerPrefs.GetString("PlayerCount") == "7")
        {
            // Seven-player branch, adding prefab P7 at startPoint7.
            if(VehicleType == "FORCLASSIC") 
            {
                newPlayer1 = Instantiate(Resources.Load("FORCLASSIC/P1_FORCLASSIC"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("FORCLASSIC/P2_FORCLASSIC"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("FORCLASSIC/P3_FORCLASSIC"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("FORCLASSIC/P4_FORCLASSIC"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
                newPlayer5 = Instantiate(Resources.Load("FORCLASSIC/P5_FORCLASSIC"), startPoint5.position, startPoint5.transform.rotation) as GameObject;
                newPlayer6 = Instantiate(Resources.Load("FORCLASSIC/P6_FORCLASSIC"), startPoint6.position, startPoint6.transform.rotation) as GameObject;
                // Seventh slot: P7 of the type at startPoint7, read only for counts "7" and "8".
                newPlayer7 = Instantiate(Resources.Load("FORCLASSIC/P7_FORCLASSIC"), startPoint7.position, startPoint7.transform.rotation) as GameObject;
            }
            if(VehicleType == "FORNEW") 
            {
                newPlayer1 = Instantiate(Resources.Load("FORNEW/P1_FORNEW"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("FORNEW/P2_FORNEW"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("FORNEW/P3_FORNEW"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("FORNEW/P4_FORNEW"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
                newPlayer5 = Instantiate(Resources.Load("FORNEW/P5_FORNEW"), startPoint5.position, startPoint5.transform.rotation) as GameObject;
                newPlayer6 = Instantiate(Resources.Load("FORNEW/P6_FORNEW"), startPoint6.position, startPoint6.transform.rotation) as GameObject;
                newPlayer7 = Instantiate(Resources.Load("FORNEW/P7_FORNEW"), startPoint7.position, startPoint7.transform.rotation) as GameObject;
            }
            if(VehicleType == "FOROLD") 
            {
                newPlayer1 = Instantiate(Resources.Load("FOROLD/P1_FOROLD"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("FOROLD/P2_FOROLD"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("FOROLD/P3_FOROLD"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("FOROLD/P4_FOROLD"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
                newPlayer5 = Instantiate(Resources.Load("FOROLD/P5_FOROLD"), startPoint5.position, startPoint5.transform.rotation) as GameObject;
                newPlayer6 = Instantiate(Resources.Load("FOROLD/P6_FOROLD"), startPoint6.position, startPoint6.transform.rotation) as GameObject;
                newPlayer7 = Instantiate(Resources.Load("FOROLD/P7_FOROLD"), startPoint7.position, startPoint7.transform.rotation) as GameObject;
            }
            // With "TRACTOR" and a count of "7", this block loads P1_TRACTOR to P7_TRACTOR.
            if(VehicleType == "TRACTOR") 
            {
                newPlayer1 = Instantiate(Resources.Load("TRACTOR/P1_TRACTOR"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("TRACTOR/P2_TRACTOR"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("TRACTOR/P3_TRACTOR"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("TRACTOR/P4_TRACTOR"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
                newPlayer5 = Instantiate(Resources.Load("TRACTOR/P5_TRACTOR"), startPoint5.position, startPoint5.transform.rotation) as GameObject;
                newPlayer6 = Instantiate(Resources.Load("TRACTOR/P6_TRACTOR"), startPoint6.position, startPoint6.transform.rotation) as GameObject;
                newPlayer7 = Instantiate(Resources.Load("TRACTOR/P7_TRACTOR"), startPoint7.position, startPoint7.transform.rotation) as GameObject;
            }
            if(VehicleType == "MINOR") 
            {
                newPlayer1 = Instantiate(Resources.Load("MINOR/P1_MINOR"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("MINOR/P2_MINOR"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("MINOR/P3_MINOR"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("MINOR/P4_MINOR"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
                newPlayer5 = Instantiate(Resources.Load("MINOR/P5_MINOR"), startPoint5.position, startPoint5.transform.rotation) as GameObject;
                newPlayer6 = Instantiate(Resources.Load("MINOR/P6_MINOR"), startPoint6.position, startPoint6.transform.rotation) as GameObject;
                newPlayer7 = Instantiate(Resources.Load("MINOR/P7_MINOR"), startPoint7.position, startPoint7.transform.rotation) as GameObject;
            }
            // Motorbike block for seven players, MOTORBIKE/P1 to P7 at start points 1 to 7.
            if(VehicleType == "MOTORBIKE") 
            {
                newPlayer1 = Instantiate(Resources.Load("MOTORBIKE/P1_MOTORBIKE"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("MOTORBIKE/P2_MOTORBIKE"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("MOTORBIKE/P3_MOTORBIKE"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("MOTORBIKE/P4_MOTORBIKE"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
                newPlayer5 = Instantiate(Resources.Load("MOTORBIKE/P5_MOTORBIKE"), startPoint5.position, startPoint5.transform.rotation) as GameObject;
                newPlayer6 = Instantiate(Resources.Load("MOTORBIKE/P6_MOTORBIKE"), startPoint6.position, startPoint6.transform.rotation) as GameObject;
                newPlayer7 = Instantiate(Resources.Load("MOTORBIKE/P7_MOTORBIKE"), startPoint7.position, startPoint7.transform.rotation) as GameObject;
            }
            // Renames the seven copies P1 to P7.
            newPlayer1.name = "P1";
            newPlayer2.name = "P2";
            newPlayer3.name = "P3";
            newPlayer4.name = "P4";
            newPlayer5.name = "P5";
            newPlayer6.name = "P6";
            newPlayer7.name = "P7";
            // Publishes seven slots; only player8 keeps its earlier value.
            player1 = newPlayer1;
            player2 = newPlayer2;
            player3 = newPlayer3;
            player4 = newPlayer4;
            player5 = newPlayer5;
            player6 = newPlayer6;
            player7 = newPlayer7;
        }
        else if(PlayerPrefs.GetString("PlayerCount") == "8")
        {
            // Eight-player branch, the largest count handled. Every start point and every P1 to P8
            // prefab of the chosen type is used. A saved count above "8" matches no branch and
            // spawns nothing.
            if(VehicleType == "FORCLASSIC") 
            {
                newPlayer1 = Instantiate(Resources.Load("FORCLASSIC/P1_FORCLASSIC"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("FORCLASSIC/P2_FORCLASSIC"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("FORCLASSIC/P3_FORCLASSIC"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("FORCLASSIC/P4_FORCLASSIC"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
                newPlayer5 = Instantiate(Resources.Load("FORCLASSIC/P5_FORCLASSIC"), startPoint5.position, startPoint5.transform.rotation) as GameObject;
                newPlayer6 = Instantiate(Resources.Load("FORCLASSIC/P6_FORCLASSIC"), startPoint6.position, startPoint6.transform.rotation) as GameObject;
                newPlayer7 = Instantiate(Resources.Load("FORCLASSIC/P7_FORCLASSIC"), startPoint7.position, startPoint7.transform.rotation) as GameObject;
                // Eighth slot: startPoint8 and the P8 prefabs are read only in this branch.
                newPlayer8 = Instantiate(Resources.Load("FORCLASSIC/P8_FORCLASSIC"), startPoint8.position, startPoint8.transform.rotation) as GameObject;
            }
            if(VehicleType == "FORNEW") 
            {
                newPlayer1 = Instantiate(Resources.Load("FORNEW/P1_FORNEW"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("FORNEW/P2_FORNEW"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("FORNEW/P3_FORNEW"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("FORNEW/P4_FORNEW"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
                newPlayer5 = Instantiate(Resources.Load("FORNEW/P5_FORNEW"), startPoint5.position, startPoint5.transform.rotation) as GameObject;
                newPlayer6 = Instantiate(Resources.Load("FORNEW/P6_FORNEW"), startPoint6.position, startPoint6.transform.rotation) as GameObject;
                newPlayer7 = Instantiate(Resources.Load("FORNEW/P7_FORNEW"), startPoint7.position, startPoint7.transform.rotation) as GameObject;
                newPlayer8 = Instantiate(Resources.Load("FORNEW/P8_FORNEW"), startPoint8.position, startPoint8.transform.rotation) as GameObject;
            }
            if(VehicleType == "FOROLD") 
            {
                newPlayer1 = Instantiate(Resources.Load("FOROLD/P1_FOROLD"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("FOROLD/P2_FOROLD"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("FOROLD/P3_FOROLD"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("FOROLD/P4_FOROLD"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
                newPlayer5 = Instantiate(Resources.Load("FOROLD/P5_FOROLD"), startPoint5.position, startPoint5.transform.rotation) as GameObject;
                newPlayer6 = Instantiate(Resources.Load("FOROLD/P6_FOROLD"), startPoint6.position, startPoint6.transform.rotation) as GameObject;
                newPlayer7 = Instantiate(Resources.Load("FOROLD/P7_FOROLD"), startPoint7.position, startPoint7.transform.rotation) as GameObject;
                newPlayer8 = Instantiate(Resources.Load("FOROLD/P8_FOROLD"), startPoint8.position, startPoint8.transform.rotation) as GameObject;
            }
            // With "TRACTOR" and a count of "8", this block creates eight tractors from P1_TRACTOR
            // to P8_TRACTOR, one at each start point.
            if(VehicleType == "TRACTOR") 
            {
                newPlayer1 = Instantiate(Resources.Load("TRACTOR/P1_TRACTOR"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("TRACTOR/P2_TRACTOR"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("TRACTOR/P3_TRACTOR"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("TRACTOR/P4_TRACTOR"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
                newPlayer5 = Instantiate(Resources.Load("TRACTOR/P5_TRACTOR"), startPoint5.position, startPoint5.transform.rotation) as GameObject;
                newPlayer6 = Instantiate(Resources.Load("TRACTOR/P6_TRACTOR"), startPoint6.position, startPoint6.transform.rotation) as GameObject;
                newPlayer7 = Instantiate(Resources.Load("TRACTOR/P7_TRACTOR"), startPoint7.position, startPoint7.transform.rotation) as GameObject;
                newPlayer8 = Instantiate(Resources.Load("TRACTOR/P8_TRACTOR"), startPoint8.position, startPoint8.transform.rotation) as GameObject;
            }
            if(VehicleType == "MINOR") 
            {
                newPlayer1 = Instantiate(Resources.Load("MINOR/P1_MINOR"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("MINOR/P2_MINOR"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("MINOR/P3_MINOR"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("MINOR/P4_MINOR"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
                newPlayer5 = Instantiate(Resources.Load("MINOR/P5_MINOR"), startPoint5.position, startPoint5.transform.rotation) as GameObject;
                newPlayer6 = Instantiate(Resources.Load("MINOR/P6_MINOR"), startPoint6.position, startPoint6.transform.rotation) as GameObject;
                newPlayer7 = Instantiate(Resources.Load("MINOR/P7_MINOR"), startPoint7.position, startPoint7.transform.rotation) as GameObject;
                newPlayer8 = Instantiate(Resources.Load("MINOR/P8_MINOR"), startPoint8.position, startPoint8.transform.rotation) as GameObject;
            }
            // Motorbike block for eight players, one MOTORBIKE prefab per slot from P1 to P8.
            if(VehicleType == "MOTORBIKE") 
            {
                newPlayer1 = Instantiate(Resources.Load("MOTORBIKE/P1_MOTORBIKE"), startPoint1.position, startPoint1.transform.rotation) as GameObject;
                newPlayer2 = Instantiate(Resources.Load("MOTORBIKE/P2_MOTORBIKE"), startPoint2.position, startPoint2.transform.rotation) as GameObject;
                newPlayer3 = Instantiate(Resources.Load("MOTORBIKE/P3_MOTORBIKE"), startPoint3.position, startPoint3.transform.rotation) as GameObject;
                newPlayer4 = Instantiate(Resources.Load("MOTORBIKE/P4_MOTORBIKE"), startPoint4.position, startPoint4.transform.rotation) as GameObject;
                newPlayer5 = Instantiate(Resources.Load("MOTORBIKE/P5_MOTORBIKE"), startPoint5.position, startPoint5.transform.rotation) as GameObject;
                newPlayer6 = Instantiate(Resources.Load("MOTORBIKE/P6_MOTORBIKE"), startPoint6.position, startPoint6.transform.rotation) as GameObject;
                newPlayer7 = Instantiate(Resources.Load("MOTORBIKE/P7_MOTORBIKE"), startPoint7.position, startPoint7.transform.rotation) as GameObject;
                newPlayer8 = Instantiate(Resources.Load("MOTORBIKE/P8_MOTORBIKE"), startPoint8.position, startPoint8.transform.rotation) as GameObject;
            }
            // Renames all eight copies P1 to P8 in slot order.
            newPlayer1.name = "P1";
            newPlayer2.name = "P2";
            newPlayer3.name = "P3";
            newPlayer4.name = "P4";
            newPlayer5.name = "P5";
            newPlayer6.name = "P6";
            newPlayer7.name = "P7";
            newPlayer8.name = "P8";
            // Publishes all eight slots, so every player field refers to a vehicle spawned by this
            // call.
            player1 = newPlayer1;
            player2 = newPlayer2;
            player3 = newPlayer3;
            player4 = newPlayer4;
            player5 = newPlayer5;
            player6 = newPlayer6;
            player7 = newPlayer7;
            player8 = newPlayer8;
        }
    }
    /// <summary>
    /// Unity calls Awake once, when this component's object is loaded or first activated, so the
    /// vehicles exist from scene start. For objects present at scene load, all Awake calls finish
    /// before any Start, so a Start method elsewhere in the scene sees the filled player fields.
    /// </summary>
    void Awake () 
    {
        // VehicleType has to be set before LoadPrefab runs, because LoadPrefab reads only the
        // field. If the two calls were swapped, spawning would use the inspector value instead of
        // the saved setting. A missing "VEHICLE" key yields an empty string, which matches none of
        // the six types.
        VehicleType = PlayerPrefs.GetString("VEHICLE");
        // Spawns at once using the count saved under "PlayerCount"; nothing here waits for input
        // or a later frame.
        LoadPrefab();
    }
}

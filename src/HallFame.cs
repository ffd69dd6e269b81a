/*
 * Builds a horizontally scrolling list of track cards, one per entry in TrackNames, and fills each
 * card with the track's name, picture and up to ten best lap times. Awake calls UpdateHOF, which
 * hides the prefab card and clones it once per track under the scroll area's content container. It
 * places each clone by a running x offset and hands it to CustomizeListObject. That method keys
 * everything off the clone's name: it picks the sprite, stores the name under the PlayerPrefs key
 * CurrentTrackName, and sorts the times from Laptimes.LoadHOF to fill the Pos labels.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class HallFame : tk2dUIBaseDemoController
{
public tk2dUIScrollableArea ScrollableArea;
public tk2dUILayout prefabItem;
/// <summary>
/// Cap on ranked times shown per card, so the card prefab needs name and time labels Pos1 to Pos10.
/// </summary>
int rows = 10;
public List<Laptimes> tracknames;
public List<String> FinalTrackNames;
public String CurrentTrackName;
/// <summary>
/// Divisor applied to the running x offset when placing cards. With the default 32 and a card width
/// of 64, cards land at 0, 2, 4 and so on.
/// </summary>
public float AdjustValue = 32f;
/// <summary>
/// Running offset, advanced by the prefab width after each card. As a field, it keeps its value
/// between calls.
/// </summary>
float x = 0;
/// <summary>
/// Scroll length is set directly on the scroll area after the cards are built. It is not derived
/// from the card count, so it must be adjusted by hand when tracks are added or removed.
/// </summary>
public float LenghtTweak = 28.05f;
/// <summary>
/// The order here is the order of cards in the list. Each name becomes a clone's GameObject name,
/// which is what CustomizeListObject matches on.
/// </summary>
public string[] TrackNames = new string[] { "Kiemola", "Boxi", "Kruunu", "SaltyFish", "OverTheBridge", "Eltsu", "Worm2", "Manzo", "KiemolaShort", "Tongue", "Kolmio", "NoSpecial", "RollAround", "HungryWorm", "ArkCut", "Sandy", "AtTheBeach", "SEPoint",  "U-Sides", "DoubleBarrel", "Corners", "Holsteri", "Lightpipe", "Smooth", "Stables", "Twobars"};
public tk2dSpriteCollectionData TrackImages;

private void Awake()
{
            UpdateHOF ();
}

/// <summary>
/// Fills one card whose GameObject name is a track name. The card needs children named Name,
/// TrackPic and the Pos labels, since the Find results are used directly.
/// </summary>
void CustomizeListObject(Transform contentRoot) {
	string trackname = contentRoot.name;
	// The key is overwritten by each card, so after UpdateHOF it holds the last name in
	// TrackNames.
	PlayerPrefs.SetString("CurrentTrackName",trackname);
	for (int i = 0; i < TrackNames.Length; i++) {
			contentRoot.Find ("Name").GetComponent<tk2dTextMesh> ().text = trackname;
			// Sprite names are the track names in lower case, except KiemolaShort, which maps to
			// kiemola_short. A name with no branch keeps the prefab's picture.
			if (trackname == "Kiemola") {
					contentRoot.Find ("TrackPic").GetComponent<tk2dSlicedSprite> ().SetSprite (TrackImages, "kiemola");
			} else if (trackname == "Boxi") {
					contentRoot.Find ("TrackPic").GetComponent<tk2dSlicedSprite> ().SetSprite (TrackImages, "boxi");
			} else if (trackname == "Kruunu") {
					contentRoot.Find ("TrackPic").GetComponent<tk2dSlicedSprite> ().SetSprite (TrackImages, "kruunu");
			} else if (trackname == "SaltyFish") {
					contentRoot.Find ("TrackPic").GetComponent<tk2dSlicedSprite> ().SetSprite (TrackImages, "saltyfish");
			} else if (trackname == "Worm2") {
					contentRoot.Find ("TrackPic").GetComponent<tk2dSlicedSprite> ().SetSprite (TrackImages, "worm2");
			} else if (trackname == "OverTheBridge") {
					contentRoot.Find ("TrackPic").GetComponent<tk2dSlicedSprite> ().SetSprite (TrackImages, "overthebridge");
			} else if (trackname == "Eltsu") {
					contentRoot.Find ("TrackPic").GetComponent<tk2dSlicedSprite> ().SetSprite (TrackImages, "eltsu");
			} else if (trackname == "ArkCut") {
					contentRoot.Find ("TrackPic").GetComponent<tk2dSlicedSprite> ().SetSprite (TrackImages, "arkcut");
			} else if (trackname == "AtTheBeach") {
					contentRoot.Find ("TrackPic").GetComponent<tk2dSlicedSprite> ().SetSprite (TrackImages, "atthebeach");
			} else if (trackname == "KiemolaShort") {
					contentRoot.Find ("TrackPic").GetComponent<tk2dSlicedSprite> ().SetSprite (TrackImages, "kiemola_short");
			} else if (trackname == "Kolmio") {
					contentRoot.Find ("TrackPic").GetComponent<tk2dSlicedSprite> ().SetSprite (TrackImages, "kolmio");
			} else if (trackname == "Manzo") {
					contentRoot.Find ("TrackPic").GetComponent<tk2dSlicedSprite> ().SetSprite (TrackImages, "manzo");
			} else if (trackname == "RollAround") {
					contentRoot.Find ("TrackPic").GetComponent<tk2dSlicedSprite> ().SetSprite (TrackImages, "rollaround");
			} else if (trackname == "HungryWorm") {
					contentRoot.Find ("TrackPic").GetComponent<tk2dSlicedSprite> ().SetSprite (TrackImages, "hungryworm");
			} else if (trackname == "Sandy") {
					contentRoot.Find ("TrackPic").GetComponent<tk2dSlicedSprite> ().SetSprite (TrackImages, "sandy");
			} else if (trackname == "NoSpecial") {
					contentRoot.Find ("TrackPic").GetComponent<tk2dSlicedSprite> ().SetSprite (TrackImages, "nospecial");
			} else if (trackname == "Tongue") {
					contentRoot.Find ("TrackPic").GetComponent<tk2dSlicedSprite> ().SetSprite (TrackImages, "tongue");
			} else if (trackname == "SEPoint") {
					contentRoot.Find ("TrackPic").GetComponent<tk2dSlicedSprite> ().SetSprite (TrackImages, "sepoint");
			} else if (trackname == "U-Sides") {
					contentRoot.Find ("TrackPic").GetComponent<tk2dSlicedSprite> ().SetSprite (TrackImages, "u-sides");
			} else if (trackname == "DoubleBarrel") {
					contentRoot.Find ("TrackPic").GetComponent<tk2dSlicedSprite> ().SetSprite (TrackImages, "doublebarrel");
			} else if (trackname == "Corners") {
					contentRoot.Find ("TrackPic").GetComponent<tk2dSlicedSprite> ().SetSprite (TrackImages, "corners");
			} else if (trackname == "Holsteri") {
					contentRoot.Find ("TrackPic").GetComponent<tk2dSlicedSprite> ().SetSprite (TrackImages, "holsteri");
			} else if (trackname == "Lightpipe") {
					contentRoot.Find ("TrackPic").GetComponent<tk2dSlicedSprite> ().SetSprite (TrackImages, "lightpipe");
			} else if (trackname == "Smooth") {
					contentRoot.Find ("TrackPic").GetComponent<tk2dSlicedSprite> ().SetSprite (TrackImages, "smooth");
			} else if (trackname == "Stables") {
					contentRoot.Find ("TrackPic").GetComponent<tk2dSlicedSprite> ().SetSprite (TrackImages, "stables");
			} else if (trackname == "Twobars") {
					contentRoot.Find ("TrackPic").GetComponent<tk2dSlicedSprite> ().SetSprite (TrackImages, "twobars");
			}
			Laptimes laptimes = Laptimes.LoadHOF ();

			// Sorting ascending by Fastest puts the quickest time in Pos1.
			List<BestTime> times = laptimes.LapTime.OrderBy (laptime => laptime.Fastest).ToList ();
			for (int k = 0; k < times.Count; k++) {
					// Filling stops at the tenth row or at the first time equal to 500, whichever
					// comes first. Because the list is sorted, entries after that 500 are not
					// shown either.
					if (k < rows && times [k].Fastest != 500f) {
							contentRoot.Find ("Pos" + (k + 1) + "NameLabel").GetComponent<tk2dTextMesh> ().text = times [k].UserName;
							// For example, 83.5 seconds shows as "01:23:500".
							contentRoot.Find ("Pos" + (k + 1) + "TimeLabel").GetComponent<tk2dTextMesh> ().text = string.Format ("{0:00}:{1:00}:{2:000}", (int)(times [k].Fastest) / 60, (int)(times [k].Fastest) % 60, (int)(times [k].Fastest * 1000) % 1000);
					} else {
							break;
					}
			}
		}
}

/// <summary>
/// Detaching and deactivating the prefab keeps it hidden and out of the scroll content, while each
/// clone is activated on its own. The card width is measured once from the prefab's layout bounds
/// before cloning.
/// </summary>
private void UpdateHOF() {
    prefabItem.transform.parent = null;
    DoSetActive(prefabItem.transform, false);
    float prefabwidth = (prefabItem.GetMaxBounds() - prefabItem.GetMinBounds()).x;
    for (int i = 0; i < TrackNames.Length; ++i) {
        tk2dUILayout item = (tk2dUILayout)Instantiate(prefabItem);
        item.name = TrackNames[i];
        item.transform.parent = ScrollableArea.contentContainer.transform;
        // The offset is read before it is advanced, so the first card sits at 0.
        item.transform.localPosition = new Vector3(x/AdjustValue, 0, 0);
        DoSetActive(item.transform, true);
        // Customizing happens after parenting and activation, once the clone is in place under the
        // content container.
        CustomizeListObject(item.transform);
        x += prefabwidth;
    }
    ScrollableArea.ContentLength = LenghtTweak;
}
}

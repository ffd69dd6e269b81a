/*
 * Builds an eight-entry track picker for the hall of fame screen, shows the chosen name in a main
 * label and records it in CurrentTrack. Awake fills tracknames and Start copies entries 0 to 7
 * onto the eight buttons' normal and pressed labels, so Awake must run first. Start also stores
 * the first name under the PlayerPrefs key CurrentTrackName, which Laptimes.LoadHOF reads to
 * choose a file. Update polls the buttons each frame and copies the pressed button's label into
 * the main label and CurrentTrack, without writing PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

public class HallFameTracks : MonoBehaviour
{
/// <summary>
/// Start reads indexes 0 to 7, so the list needs at least eight entries.
/// </summary>
public List <string> tracknames;
public string CurrentTrack;
public tk2dUIItem ItemListButton;
public tk2dTextMesh ItemMainText;
public GameObject ItemList;
public tk2dUIItem	ItemButton01;
public tk2dTextMesh	ItemButton01TextOff;
public tk2dTextMesh	ItemButton01TextDown;
public tk2dUIItem	ItemButton02;
public tk2dTextMesh	ItemButton02TextOff;
public tk2dTextMesh	ItemButton02TextDown;
public tk2dUIItem	ItemButton03;
public tk2dTextMesh	ItemButton03TextOff;
public tk2dTextMesh	ItemButton03TextDown;
public tk2dUIItem	ItemButton04;
public tk2dTextMesh	ItemButton04TextOff;
public tk2dTextMesh	ItemButton04TextDown;
public tk2dUIItem	ItemButton05;
public tk2dTextMesh	ItemButton05TextOff;
public tk2dTextMesh	ItemButton05TextDown;
public tk2dUIItem	ItemButton06;
public tk2dTextMesh ItemButton06TextOff;
public tk2dTextMesh	ItemButton06TextDown;
public tk2dUIItem ItemButton07;
public tk2dTextMesh	ItemButton07TextOff;
public tk2dTextMesh	ItemButton07TextDown;
public tk2dUIItem	ItemButton08;
public tk2dTextMesh	ItemButton08TextOff;
public tk2dTextMesh	ItemButton08TextDown;
	

void Awake ()
{
	// Appends after any entries already in the list, so the names land at indexes 0 to 7 only if
	// the list starts empty.
	tracknames.Add ("Kiemola");
	tracknames.Add ("Boxi");
	tracknames.Add ("Kruunu");
	tracknames.Add ("Worm2");
	tracknames.Add ("SaltyFish");
	tracknames.Add ("Eltsu");
	tracknames.Add ("OverTheBridge");
	tracknames.Add ("Manzo");	
}

void Start () 
{		ItemMainText.text = tracknames[0];
		ItemButton01TextOff.text = tracknames[0];
		ItemButton01TextDown.text = tracknames[0];
		ItemButton02TextOff.text = tracknames[1];
		ItemButton02TextDown.text = tracknames[1];
		ItemButton03TextOff.text = tracknames[2];
		ItemButton03TextDown.text = tracknames[2];
		ItemButton04TextOff.text = tracknames[3];
		ItemButton04TextDown.text = tracknames[3];
		ItemButton05TextOff.text = tracknames[4];
		ItemButton05TextDown.text = tracknames[4];
		ItemButton06TextOff.text = tracknames[5];
		ItemButton06TextDown.text = tracknames[5];
		ItemButton07TextOff.text = tracknames[6];
		ItemButton07TextDown.text = tracknames[6];
		ItemButton08TextOff.text = tracknames[7];
		ItemButton08TextDown.text = tracknames[7];
	
	//save current track name to be used when loading the hall of fame times
	PlayerPrefs.SetString("CurrentTrackName", ItemMainText.text);
}

/// <summary>
/// Only one button is handled per frame because of the else-if chain; if several report pressed,
/// the lowest-numbered one wins.
/// </summary>
void Update () 
{		if(ItemButton01.IsPressed)
		{
			ItemMainText.text = ItemButton01TextOff.text;
			CurrentTrack = ItemButton01TextOff.text;
			// Clears the pressed state so the same press is not handled again on later frames.
			ItemButton01.Release();		
		}
	
		else if(ItemButton02.IsPressed)
		{
			ItemMainText.text = ItemButton02TextOff.text;
			CurrentTrack = ItemButton02TextOff.text;
			ItemButton02.Release();		
		}
	
		else if(ItemButton03.IsPressed && ItemListButton.GetComponent<tk2dUIToggleButton>().IsOn)
		{
			// Reached only while the list toggle is on, a condition the other buttons do not have.
			ItemMainText.text = ItemButton03TextOff.text;
			CurrentTrack = ItemButton03TextOff.text;
			ItemButton03.Release();		
		}
			
		else if(ItemButton04.IsPressed)
		{
			ItemMainText.text = ItemButton04TextOff.text;
			CurrentTrack = ItemButton04TextOff.text;
			ItemButton04.Release();		
		}
	
		else if(ItemButton05.IsPressed)
		{
			ItemMainText.text = ItemButton05TextOff.text;
			CurrentTrack = ItemButton05TextOff.text;
			ItemButton05.Release();		
		}
	
		else if(ItemButton06.IsPressed)
		{
			ItemMainText.text = ItemButton06TextOff.text;
			CurrentTrack = ItemButton06TextOff.text;
			ItemButton06.Release();		
			// Button 6 alone also hides the list and switches its toggle off, so both stay in
			// step.
			ItemList.SetActive(false);
			ItemListButton.GetComponent<tk2dUIToggleButton>().IsOn = false;
		}
			
		else if(ItemButton07.IsPressed)
		{
			ItemMainText.text = ItemButton07TextOff.text;
			CurrentTrack = ItemButton07TextOff.text;
			ItemButton07.Release();		
		}
	
		else if(ItemButton08.IsPressed)
		{
			ItemMainText.text = ItemButton08TextOff.text;
			CurrentTrack = ItemButton08TextOff.text;
			ItemButton08.Release();		
		}
			
	}
}

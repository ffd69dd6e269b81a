/*
 * Stores lap records as XML in the persistent data folder, one file per track. BestTime holds one
 * record and Laptimes wraps a list of them under the Laptimes root element. Save and Load name the
 * file after the loaded level, while LoadHOF names it from the CurrentTrackName PlayerPrefs key.
 * Both loaders return an empty Laptimes when the file does not exist.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using System.IO;
using System;

public class BestTime {
	[XmlElement("username")]
	public string UserName {get; set;}
	[XmlElement("trackname")]
	public string TrackName {get; set;}
	[XmlElement("laptime")]
	public float Fastest {get; set;}
	[XmlElement("date")]
	public DateTime LapDate {get; set;}
	[XmlArray("carpos")]
	public Vector3[] CarPos {get; set;}
}

[XmlRoot("Laptimes")]
public class Laptimes {	
	[XmlElement("laptime")]
	public List<BestTime> LapTime = new List<BestTime>();
	
	public void Save() {
		var serializer = new XmlSerializer(typeof(Laptimes));
		Directory.CreateDirectory(Application.persistentDataPath);
		// The path is persistentDataPath/<level>_laptimes11.xml, so a level "Boxi" gives
		// Boxi_laptimes11.xml; FileMode.Create replaces any existing file.
		using (var stream = new FileStream(Application.persistentDataPath + "/" + Application.loadedLevelName + "_laptimes11.xml", FileMode.Create)) {
			serializer.Serialize(stream,this);
		}
	}
		public static Laptimes Load() {
				Laptimes record = new Laptimes();
				var serializer = new XmlSerializer(typeof(Laptimes));
				if(File.Exists(Application.persistentDataPath + "/" + Application.loadedLevelName + "_laptimes11.xml")) {
			using(var stream = new FileStream(Application.persistentDataPath + "/" + Application.loadedLevelName + "_laptimes11.xml", FileMode.Open)) {
						// If the file exists, its deserialized content is returned instead of the
						// empty record.
						return serializer.Deserialize(XmlReader.Create(stream)) as Laptimes;
					}
				}
		return record;
	}
	public static Laptimes LoadHOF() {
		Laptimes record = new Laptimes();
		var serializer = new XmlSerializer(typeof(Laptimes));
		// Depends on CurrentTrackName having been set, as HallFameTracks.Start does. The file is
		// opened read-only and shared for reading.
		if(File.Exists(Application.persistentDataPath + "/" + PlayerPrefs.GetString("CurrentTrackName") + "_laptimes11.xml")) {
			using(var stream = new FileStream(Application.persistentDataPath + "/" + PlayerPrefs.GetString("CurrentTrackName") + "_laptimes11.xml", FileMode.Open, FileAccess.Read,FileShare.Read)) {
				return serializer.Deserialize(XmlReader.Create(stream)) as Laptimes;
			}
		}
		return record;
	}
}

/*
 * Stores level progress in SaveData.sav under the persistent data path and reads it back. Each
 * level is a list of four strings in the order complete, star_count, time, score, written as
 * attributes of an element named level_ plus its index.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class save_load : MonoBehaviour {

	/// <summary>
	/// Each list must hold at least four entries. An Info element records the Unity version and the
	/// application's company and product names; load ignores it.
	/// </summary>
	public void save(List<string>[] saveArray)
	{

		XmlDocument doc = new XmlDocument();
		XmlNode rootNode = doc.CreateElement("root");

		doc.AppendChild(rootNode);

		XmlElement levelNode;

		for (int i = 0; i < saveArray.Length; i++)
		{
			levelNode = doc.CreateElement("level_" + i);
			List<string> saveOne = saveArray[i];
			levelNode.SetAttribute("complete", saveOne[0]);
			levelNode.SetAttribute("star_count", saveOne[1]);
			levelNode.SetAttribute("time", saveOne[2]);
			levelNode.SetAttribute("score", saveOne[3]);
			rootNode.AppendChild(levelNode);
		}
		

		// then create another node for the unity version used
		XmlNode NewElement = doc.CreateElement("Info");
		XmlAttribute unity_version  = doc.CreateAttribute("Unity");
		unity_version.Value = Application.unityVersion;
		NewElement.Attributes.Append(unity_version);
		NewElement.InnerText = "Company Name: " + Application.companyName + " :: Product Name: " + Application.productName;
		rootNode.AppendChild(NewElement);            



		// and finally save the file
		doc.Save(Application.persistentDataPath + "/SaveData.sav");
	}

	/// <summary>
	/// The incoming array is never read, only replaced, so any value can be passed in.
	/// </summary>
	public List<string>[] load(List<string>[] levels) {
		int i = 0;
		try
		{
			List <List <string>> temp = new List <List <string>> ();

			using XmlTextReader reader = new XmlTextReader(Application.persistentDataPath + "/SaveData.sav");
			reader.XmlResolver = null;

			while (reader.Read())
			{


				// The inner loop only tests the current node and does not advance the reader. A
				// match adds one row and moves the expected name to the next index. Because of
				// this, elements are read only in unbroken order from level_0, and reading stops
				// at the first index that is missing.
				for ( ; reader.IsStartElement("level_" + i); i++) {
					List <string> t = new List <string>();
					// GetAttribute gives null for a missing attribute, so that row holds a null
					// entry.
					t.Add (reader.GetAttribute ("complete"));
					t.Add (reader.GetAttribute ("star_count"));
					t.Add (reader.GetAttribute ("time"));
					t.Add (reader.GetAttribute ("score"));
					temp.Add (t);
				}
				
			}
			
			levels = new List <string>[temp.Count];

			for (int j = 0; j < temp.Count; j++) 
			{
				levels[j] = temp[j];
			}

			reader.Close();
			

		}
		catch (System.Exception e)
		{
			Debug.Log ("Ошибка чтения файла! " + e.Message);
			// Any failure, such as a missing file, yields one default row: complete "true" with
			// zero stars, time and score.
			levels = new List<string>[] { new List<string> { "true", "0", "0", "0" } };
		}

		
		return levels;
	}

}

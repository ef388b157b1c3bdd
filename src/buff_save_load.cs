/*
 * Saves and loads a map of counters as an XML file named BuffSave.sav in the persistent data
 * folder. save writes one element per key with the value in a count attribute, plus an Info
 * element holding the engine version and app names. load reads money and numbered buff_ elements
 * back, and any read failure yields a default map.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class buff_save_load : MonoBehaviour 
{
    public void save(Dictionary<string, int> buff)
    {
        XmlDocument xDoc = new XmlDocument();

        XmlNode root = xDoc.CreateElement("root"); //Создаем корневой элемент для XML файла
        xDoc.AppendChild(root);//Добавляем корневой элемент в XML файл

        foreach (KeyValuePair<string, int> pair in buff)//Перебираем данные
        {
            // Each key becomes an element name, so keys must be valid XML names or CreateElement
            // throws.
            XmlElement buffXML = xDoc.CreateElement(pair.Key);
            buffXML.SetAttribute("count", pair.Value.ToString());
            root.AppendChild(buffXML);
        }

        XmlNode node = xDoc.CreateElement("Info");
        XmlAttribute atrib = xDoc.CreateAttribute("Unity");
        atrib.Value = Application.unityVersion;
        node.Attributes.Append(atrib);
        node.InnerText = "Company Name: " + Application.companyName + " :: Product Name: " + Application.productName;
        root.AppendChild(node);

        xDoc.Save(Application.persistentDataPath + "/BuffSave.sav");// Сохраняем XML файл
    }

    public Dictionary<string, int> load(Dictionary<string, int> buff)
    {
        int n = 1;
        int count = 0;
        try
        {
            Dictionary<string, int> buffs = new Dictionary<string, int>();
            using XmlTextReader reader = new XmlTextReader(Application.persistentDataPath + "/BuffSave.sav");
            // A null resolver keeps the reader from fetching external resources named in the file.
            reader.XmlResolver = null;
            while (reader.Read())
            {
                if (reader.IsStartElement("money"))
                {
                    // A missing or non-numeric count leaves 0 through TryParse.
                    int.TryParse(reader.GetAttribute("count"), out count);
                    buffs.Add("money", count);
                }

                // buff_ numbers are read in order from 1; the check fails when the current element
                // isn't the next expected number, so a gap such as buff_1 then buff_3 stops all
                // further buff_ reads.
                while (reader.IsStartElement("buff_" + n.ToString()))
                {
                    int.TryParse(reader.GetAttribute("count"), out count);
                    buffs.Add("buff_" + n.ToString(), count);
                    n++;
                }
            }
            // The incoming dictionary is never read; on success it is simply replaced.
            buff = buffs;
            reader.Close();
        }
        catch (System.Exception)
        {
            Debug.Log("Ошибка чтения файла!");
            // Any exception, such as a missing file or a repeated key making Add throw, falls back
            // to money and buff_1 to buff_5, all at 0.
            buff = new Dictionary<string, int> { { "money", 0 }, { "buff_1", 0 }, { "buff_2", 0 }, { "buff_3", 0 }, { "buff_4", 0 }, { "buff_5", 0 } };
        }
        return buff;
    }
}

/*
 * Copies bundled default data text assets once into a DefaultData folder under the persistent data
 * path, then reads typed lists back from the XML files there. CreateDefaultFiles must run before
 * LoadDefaultFromXML, or the file it opens is absent.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
namespace GALRANIA.DataLoader
{
    public static class DataLoader
    {
        public static void CreateDefaultFiles()
        {
            var pathDefault = Application.persistentDataPath + "/DefaultData/";
            // The folder's existence alone counts as "already copied", so nothing is rewritten
            // once the folder exists.
            if (Directory.Exists(pathDefault))
            {
                return;
            }

            Directory.CreateDirectory(pathDefault);
            var defaultFiles = Resources.LoadAll("DefaultData/");

            // Each loaded asset is cast to TextAsset and saved under its asset name plus .xml. An
            // asset named Res becomes Res.xml.
            foreach (TextAsset file in defaultFiles)
            {
                File.WriteAllText(pathDefault + file.name + ".xml",file.text);
            }
        }
        
        public static List<T> LoadDefaultFromXML<T>(string fileName)
        {

            var pathDefault = Application.persistentDataPath + "/DefaultData/";
            var xmlSerializer = new XmlSerializer(typeof(List<T>));

            // When the file is missing, this only logs. The FileStream below then fails to open
            // it.
            if (!File.Exists(pathDefault + fileName))
            {
                Debug.Log("File does not exist");
            }
            using var fs = new FileStream(pathDefault + fileName, FileMode.Open);

            return (List<T>)xmlSerializer.Deserialize(fs);


        }
    }
    
}

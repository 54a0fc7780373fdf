/*
 * Stores a PlayerSaveData under a single PlayerPrefs key. The data is serialized to XML, turned
 * into UTF-16 bytes, and then Base64-encoded. LoadData reverses these steps and returns a fresh
 * PlayerSaveData when the key is absent or decoding fails. SaveData writes the key and flushes
 * PlayerPrefs.
 */
using System;
using System.Text;
using System.IO;

using UnityEngine;
using System.Xml.Serialization;
using System.Xml;
public class SaveLoadData
{
  const string SAVE_NAME = "PlayerSave";

  public SaveLoadData()
  {
  }
  public static PlayerSaveData LoadData()
  {
    PlayerSaveData saveData = new PlayerSaveData();

    if (PlayerPrefs.HasKey(SAVE_NAME))
    {
      string encryptedData = PlayerPrefs.GetString(SAVE_NAME);
      try
      {
        // The text is undone in the reverse order of SaveData: Base64 first, then UTF-16
        // (Encoding.Unicode). Bad Base64 or bad XML falls into the catch below.
        encryptedData = Encoding.Unicode.GetString(Convert.FromBase64String(encryptedData));

        XmlSerializer serializer = new XmlSerializer(typeof(PlayerSaveData));
        StringReader stringReader = new StringReader(encryptedData);
        XmlReaderSettings readerSettings = new XmlReaderSettings();
        // DTDs are prohibited and no resolver is set, so the reader will not expand DTD entities
        // or fetch external resources.
        readerSettings.DtdProcessing = DtdProcessing.Prohibit;
        readerSettings.XmlResolver = null;
        XmlReader xmlReader = XmlReader.Create(stringReader, readerSettings);

        saveData = serializer.Deserialize(xmlReader) as PlayerSaveData;
      }
      catch(Exception e)
      {
        Debug.LogError(e.Message);
        return new PlayerSaveData();
      }
    }
    return saveData;
  }
  public static void SaveData(PlayerSaveData saveData)
  {
    XmlSerializer serializer = new XmlSerializer(typeof(PlayerSaveData));
    StringWriter stringWriter = new StringWriter();
    serializer.Serialize(stringWriter, saveData);

    string encryptedData = stringWriter.ToString();
    byte[] bytesToEncode = Encoding.Unicode.GetBytes(encryptedData);

    try
    {
      encryptedData = Convert.ToBase64String(bytesToEncode);
    }
    catch (Exception e)
    {
      Debug.LogError(e.Message);
    }

    try
    {
      PlayerPrefs.SetString(SAVE_NAME, encryptedData);
    }
    catch (PlayerPrefsException e)
    {
      Debug.Log("Got: " + e);
    }

    // PlayerPrefs.Save writes the prefs to storage now, rather than waiting for the application to
    // quit.
    PlayerPrefs.Save();
  }
}

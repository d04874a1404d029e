/*
 * Loads the key and value texts for the system language from a JSON file under StreamingAssets
 * into a dictionary during Awake. It then answers lookups by key through the static instance.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Reads the texts of the system language from StreamingAssets once, in Awake.
/// </summary>
public class LocalizationManager : MonoBehaviour {
    public static LocalizationManager instance;

    private Dictionary<string, string> localizedText = new Dictionary<string, string>();

    void Awake()
    {
        instance = this;
        string fileName = Application.systemLanguage == SystemLanguage.Korean ? "localizedText_kor.json" : "localizedText_en.json";
        string filePath = System.IO.Path.Combine(Application.streamingAssetsPath, fileName);
        LocalizationData data = JsonUtility.FromJson<LocalizationData>(File.ReadAllText(filePath));
        foreach (LocalizationItem item in data.items)
        {
            // A duplicate key makes Add throw and stops the load partway.
            localizedText.Add(item.key, item.value);
        }
    }

    public string GetLocalizedValue(string key)
    {
        // An unknown key throws KeyNotFoundException rather than returning null.
        return localizedText[key];
    }
}

[System.Serializable]
public class LocalizationData
{
    public LocalizationItem[] items;
}

[System.Serializable]
public class LocalizationItem
{
    public string key;
    public string value;
}

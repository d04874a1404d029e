using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the text of its key, in the system language, on the Text of its object.
/// </summary>
public class LocalizedText : MonoBehaviour {
    public string key;

    public void RefreshText()
    {
        Text text = GetComponent<Text>();
        text.text = LocalizationManager.instance.GetLocalizedValue(key);
    }
}

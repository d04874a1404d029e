using UnityEngine;
using UnityEngine.UI;

public class LevelText : MonoBehaviour {
	Text levelText;

    public Text expPercentText;

	// Use this for initialization
	void Start () {
		levelText = GetComponent<Text> ();
	}

	// Update is called once per frame
	void Update () {
		levelText.text = PlayerInformation.instance.level.ToString ();
        // Percent of the current level's exp requirement, rounded to a whole number.
        expPercentText.text = (PlayerInformation.instance.currentExp / PlayerInformation.instance.neededExp * 100).ToString("N0") + "%";
	}
}

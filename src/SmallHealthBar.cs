using UnityEngine;
using UnityEngine.UI;

public class SmallHealthBar : MonoBehaviour {

    private Image healthBar;

    // Use this for initialization
    void Start () {

        healthBar = GetComponent<Image>();
    }
	
	// Update is called once per frame
	void Update () {

        // Polled every frame. fillAmount only shows on an Image set to Filled.
        healthBar.fillAmount =  PlayerInformation.instance.hpFillAmount;
    }

}

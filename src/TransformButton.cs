using UnityEngine;
using UnityEngine.UI;

public class TransformButton : MonoBehaviour {
    PlayerInformation info;
    Image image;


	// Use this for initialization
	void Start () {
        info = PlayerInformation.instance;
        image = GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
        if (info != null && image != null)
        {
            // Shows the share of transformation time left; transformMaxTime must be non-zero.
            image.fillAmount = PlayerInformation.instance.restTransformTime / PlayerInformation.instance.transformMaxTime;
        }
	}
}

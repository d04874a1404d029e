/*
 * Both buttons toggle the shop canvas. The outside button is visible only while the canvas is
 * hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowHideShop : MonoBehaviour {
    public GameObject canvas;
    public Button buttonComponentInPanel;
    public Button buttionOutside;

    // Use this for initialization
    void Start () {
        buttonComponentInPanel.onClick.AddListener(ShowHideShopCanvas);
        buttionOutside.onClick.AddListener(ShowHideShopCanvas);
        buttionOutside.gameObject.SetActive(!canvas.activeSelf);
    }
	
	public void ShowHideShopCanvas()
    {
        // Reads the canvas state before flipping it, so the outside button appears as the canvas
        // closes.
        buttionOutside.gameObject.SetActive(canvas.activeSelf);
        canvas.SetActive(!canvas.activeSelf);
    }
}

/*
 * Toggles the shop and transform windows so that opening one closes the other.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowManager : MonoBehaviour {

    public GameObject shopWindow;
    public GameObject transformWindow;

    public void ShopWindowButton()
    {
        SetActive(shopWindow, new GameObject[] { transformWindow});
    }

    public void TransformWindowButton()
    {
        SetActive(transformWindow, new GameObject[] { shopWindow});
    }

    public void SetActive(GameObject window, GameObject[] others)
    {
        // Opening a window hides the others, while clicking the button of an open window just
        // closes it and leaves the others alone.
        if (!window.activeSelf)
        {
            window.SetActive(true);
            for (int i = 0; i < others.Length; i++)
            {
                others[i].SetActive(false);
            }
        }
        else
        {
            window.SetActive(false);
        }
    }
}

using UnityEngine;

/// <summary>
/// Marks the player object; other scripts reach it, and its PlayerControl, through the statics.
/// </summary>
public class Player : MonoBehaviour {
    public static Player instance;

    public static PlayerControl control
    {
        get
        {
            return PlayerControl.instance;
        }
    }

    void Awake()
    {
        instance = this;
    }
}

using UnityEngine;

/// <summary>
/// Sits on each magic-bar button and names the magic that the button casts.
/// </summary>
public class MagicMpHp : MonoBehaviour {
    public Magic magic;
}

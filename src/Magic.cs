/*
 * Data asset for one spell: display text, icon, mp and hp costs, and a cooldown delay.
 */
using UnityEngine;

[System.Serializable]
public class Magic : ScriptableObject {
    public string magicName = "Type magic name";
    public string description = "Type magic description";
    public Sprite image;
    public int mp;
    public int hp;
    public float delay;
}

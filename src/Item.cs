using UnityEngine;

/// <summary>
/// Asset describing a shop item in English and Korean, its price, power and type, with the
/// controller a transform puts on the Animator and the magic a skill book teaches.
/// </summary>
[System.Serializable]
public class Item : ScriptableObject {
    public string itemName = "Type item name";
    public string itemName_Kor;
    public string itemDescription = "Type item description";
    public string itemDescription_Kor;
    public Sprite itemIcon;
    public int itemPrice;
    public int itemPower;
    public ItemType itemType;
    public AnimatorOverrideController controller;
    public Magic magic;
}

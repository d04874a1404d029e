/// <summary>
/// Item categories; Slot chooses its purchase routine by this value.
/// </summary>
public enum ItemType
{
    Bow = 0,
    Arrow = 1,
    PassArrow = 2,
    Helmet = 3,
    Armor = 4,
    Cape = 5,
    Boots = 6,
    Money = 7,
    Potion = 8,
    Transform = 9,
    SkillBook = 10,
}

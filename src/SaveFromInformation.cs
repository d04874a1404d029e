/*
 * JSON snapshot of PlayerInformation's stats and timers. Owned items and spells are stored as name
 * lists, which LoadGame resolves against the catalogs.
 */
using System.Collections.Generic;

[System.Serializable]
public class SaveFromInformation
{
    public int level;
    public int gold;
    public int defensivePower;
    public float currentExp;
    public int hpMax;
    public int mpMax;
    public float fasterTimeRest;
    public float restTransformTime;
    public int hp;
    public int mp;
    public string currentControllerName;

    public int transformDamage;

    /// <summary>
    /// The lists are created up front so that CreateSaveGameObject can add names directly.
    /// </summary>
    public List<string> totalItemNames = new List<string>();
    public List<string> passArrowNames = new List<string>();
    public List<string> arrowNames = new List<string>();
    public List<string> bowNames = new List<string>();
    public List<string> transformNames = new List<string>();
    public List<string> magicBookNames = new List<string>();
    public List<string> magicNames = new List<string>();
}

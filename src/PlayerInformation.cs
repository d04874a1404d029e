/*
 * Holds the player's persistent stats in a scene-surviving singleton: gold, level and experience,
 * hp and mp, the boost and transformation timers, and the owned item and spell lists. Several
 * setters do more than store a value. Experience can trigger a level-up, hp and mp are capped at
 * their maxima, and timer setters revert effects at zero. Some setters call
 * PlayerControl.instance, so that object must exist before they run. Saves store items and spells
 * by name, and loading looks those names up in the allItems and allMagics catalogs.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

[System.Serializable]
public class PlayerInformation : MonoBehaviour
{
    /// <summary>
    /// Catalogs that saved names are matched against when loading.
    /// </summary>
    public List<Item> allItems;
    public List<Magic> allMagics;
    public List<AnimatorOverrideController> controllers;

    public static PlayerInformation instance;

    public int adGold;
    [SerializeField]
    private int _gold;
    /// <summary>
    /// A negative value goes back through the setter as 0, so gold never drops below zero.
    /// </summary>
    public int gold
    {
        get
        {
            return _gold;
        }
        set
        {
            if (value < 0)
            {
                gold = 0;
            }
            else
            {
                _gold = value;
            }
        }
    }
    public int defensivePower;
    public int strikingPower
    {
        get
        {
            int sp = level;
            for (int i = 0; i < instance.bows.Count; i++)
            {
                sp += instance.bows[i].itemPower;
            }
            return level + sp + transformDamage;
        }
    }
    public int powerPerLevel;
    public int powerUnit;

    public int level;

    public float diameterPerLevel = 1.5f;
    /// <summary>
    /// Equals 100 × diameterPerLevel^(level − 1). With the default 1.5, level 1 needs 100, level 2
    /// needs 150 and level 3 needs 225.
    /// </summary>
    public float neededExp
    {
        get
        {
            float needExp = 100;
            for (int i = level; i > 1; i--)
            {
                needExp *= diameterPerLevel;
            }

            return needExp;
        }
    }

    public float _currentExp;
    public float currentExp
    {
        get
        {
            return _currentExp;
        }
        set
        {
            _currentExp = value;
            // Gains at most one level per assignment. The requirement is subtracted before level
            // rises, so it uses the old level's value. For example, at level 1, setting 250 leaves
            // 150 at level 2, which equals the new requirement, and no second level is gained.
            if (_currentExp >= neededExp)
            {
                _currentExp -= neededExp;
                level++;
                LevelUp();
            }
        }
    }
    public int increasedHpPerLevel;
    public int increasedMpPerLevel;

    public int hpMax;
    public int mpMax;

    public float fasterTimeMax;
    public float _fasterTimeRest;
    /// <summary>
    /// When the time reaches zero or below, the boost ends. The setter always refreshes the
    /// animator speed through PlayerControl.instance.
    /// </summary>
    public float fasterTimeRest
    {
        get
        {
            return _fasterTimeRest;
        }
        set
        {
            _fasterTimeRest = value;
            if (_fasterTimeRest <= 0)
            {
                PlayerControl.instance.isFaster = false;
            }
            PlayerControl.instance.SetAnimatorSpeed();
        }
    }
    public float fasterValue;

    [SerializeField]
    private int _hp;
    public int hp
    {
        get
        {
            return _hp;
        }
        // Caps values above hpMax. Negative values pass through unchanged.
        set
        {
            if (value > hpMax)
            {
                _hp = hpMax;
            }
            else
            {
                _hp = value;
            }
        }
    }
    [SerializeField]
    private int _mp;
    public int mp
    {
        get
        {
            return _mp;
        }
        set
        {
            if (value > mpMax)
            {
                _mp = mpMax;
            }
            else
            {
                _mp = value;
            }
        }
    }
    public float hpFillAmount
    {
        get
        {
            // Uses float division. With hpMax at 0 the result is infinity or NaN, not an error.
            return (float)hp / hpMax;
        }
    }

    public List<Item> totalItems;
    public List<Item> passArrows;
    public List<Item> arrows;
    public List<Item> bows;
    public List<Item> transforms;
    public List<Item> magicBooks;

    public int currentBow;

    //transformation
    public int transformDamage;
    public float transformMaxTime;
    public float _restTransformTime;
    /// <summary>
    /// Update counts this down, and the write that reaches zero or below reverts the
    /// transformation. Loading a saved value of 0 reverts it as well.
    /// </summary>
    public float restTransformTime
    {
        get
        {
            return _restTransformTime;
        }
        set
        {
            _restTransformTime = value;
            if (restTransformTime <= 0)
            {
                SetDefaultTransform();
            }
        }
    }
    public AnimatorOverrideController defaultController;

    //Magic - Triple Arrow
    public int tripleArrowShootingTimes;
    public float tripleArrowSpeed;
    public int arrowMagicProbability = 3;
    public int _tripleArrowFrom3To0;
    /// <summary>
    /// Each write, including each arrow's decrement, refreshes the animator speed.
    /// </summary>
    public int tripleArrowFrom3To0
    {
        get
        {
            return _tripleArrowFrom3To0;
        }
        set
        {
            _tripleArrowFrom3To0 = value;
            PlayerControl.instance.SetAnimatorSpeed();
        }
    }

    public List<Magic> magics;

    /// <summary>
    /// Keeps the first instance across scene loads and destroys any later copy.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        // A new player starts at level 1. A saved level replaces this in LoadGame.
        if (level == 0)
        {
            level = 1;
        }
        LoadGame();
        RefreshTransformList();
    }

    void RefreshTransformList()
    {
        // Redraws the transform list only if a tagged content object with that component is in the
        // scene.
        GameObject content = GameObject.FindGameObjectWithTag("TransformContent");
        if (content != null)
        {
            TransformScrollList scrollList = content.GetComponent<TransformScrollList>();
            if (scrollList != null)
            {
                scrollList.RefreshDisplay();
            }
        }
    }

    void Update()
    {
        if (restTransformTime > 0)
        {
            restTransformTime -= Time.deltaTime;
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == true)
        {
            Debug.Log("Paused");
            SaveGame();
        }
        else
        {
            Debug.Log("resumed");
            LoadGame();
        }
    }

    void OnApplicationQuit()
    {
        Debug.Log("Application ending after " + Time.time + " seconds");
        SaveGame();
    }

    void SetDefaultTransform()
    {
        Animator animator = GetComponent<Animator>();
        animator.runtimeAnimatorController = defaultController;

        // Records the default name so that PlayerControl.LoadGame skips the transform lookup.
        PlayerControl.instance.currentControllerName = "DefaultTransform";
        transformDamage = 0;
    }

    void LevelUp()
    {
        // Raises the maxima first, so that the refill is not capped at the old values.
        hpMax += increasedHpPerLevel;
        mpMax += increasedMpPerLevel;
        hp = hpMax;
        mp = mpMax;
    }

    SaveFromInformation CreateSaveGameObject()
    {
        SaveFromInformation save = new SaveFromInformation();
        save.level = level;
        save.gold = gold;
        save.defensivePower = defensivePower;
        save.currentExp = currentExp;
        save.hpMax = hpMax;
        save.mpMax = mpMax;
        save.fasterTimeRest = fasterTimeRest;
        save.restTransformTime = restTransformTime;
        save.hp = hp;
        save.mp = mp;
        save.transformDamage = transformDamage;

        // Items are saved by name, and LoadGame resolves those names back against allItems.
        foreach (Item item in totalItems)
        {
            save.totalItemNames.Add(item.itemName);
        }
        foreach (Item item in passArrows)
        {
            save.passArrowNames.Add(item.itemName);
        }
        foreach (Item item in arrows)
        {
            save.arrowNames.Add(item.itemName);
        }
        foreach (Item item in bows)
        {
            save.bowNames.Add(item.itemName);
        }
        foreach (Item item in transforms)
        {
            save.transformNames.Add(item.itemName);
        }
        foreach (Item item in magicBooks)
        {
            save.magicBookNames.Add(item.itemName);
        }
        foreach (Magic magic in magics)
        {
            save.magicNames.Add(magic.magicName);
        }

        return save;
    }

    public void SaveGame()
    {
        SaveFromInformation save = CreateSaveGameObject();
        File.WriteAllText(Application.persistentDataPath + Path.information, JsonUtility.ToJson(save));
        Debug.Log("Game Information saved");
    }

    void Revival()
    {
        hp = hpMax;
        mp = mpMax;
    }

    public void LoadGame()
    {
        if (File.Exists(Application.persistentDataPath + Path.information))
        {
            SaveFromInformation save = null;
            try
            {
                save = JsonUtility.FromJson<SaveFromInformation>(File.ReadAllText(Application.persistentDataPath + Path.information));
            }
            catch (System.ArgumentException)
            {
            }
            if (save == null)
            {
                Debug.Log("No game saved!");
                return;
            }

            // Level goes first so that the currentExp setter compares against the loaded level's
            // requirement. If a loaded exp still reaches that requirement, the setter levels up,
            // but the later assignments overwrite the hpMax and mpMax that LevelUp raised.
            level = save.level;
            gold = save.gold;
            defensivePower = save.defensivePower;
            currentExp = save.currentExp;
            hpMax = save.hpMax;
            mpMax = save.mpMax;
            fasterTimeRest = save.fasterTimeRest;
            restTransformTime = save.restTransformTime;
            // Assigned after the maxima so that the cap uses the loaded hpMax and mpMax.
            hp = save.hp;
            mp = save.mp;
            transformDamage = save.transformDamage;

            // A saved negative hp refills hp and mp to their maxima.
            if (hp < 0)
            {
                Revival();
            }

            //get totalItems
            foreach (string name in save.totalItemNames)
            {
                // Names that are not in the catalog are dropped and items already listed are
                // skipped. The lists are appended to, not cleared, so reloading on resume adds no
                // duplicates.
                Item newItem = allItems.Find(item => item.itemName == name);
                if (newItem != null && !totalItems.Contains(newItem))
                {
                    totalItems.Add(newItem);
                }
            }
            //get passArrows
            foreach (string name in save.passArrowNames)
            {
                Item newItem = allItems.Find(item => item.itemName == name);
                if (newItem != null && !passArrows.Contains(newItem))
                {
                    passArrows.Add(newItem);
                }
            }
            //get arrows
            foreach (string name in save.arrowNames)
            {
                Item newItem = allItems.Find(item => item.itemName == name);
                if (newItem != null && !arrows.Contains(newItem))
                {
                    arrows.Add(newItem);
                }
            }
            //get bows
            foreach (string name in save.bowNames)
            {
                Item newItem = allItems.Find(item => item.itemName == name);
                if (newItem != null && !bows.Contains(newItem))
                {
                    bows.Add(newItem);
                }
            }
            //get transforms
            foreach (string name in save.transformNames)
            {
                Item newItem = allItems.Find(item => item.itemName == name);
                if (newItem != null && !transforms.Contains(newItem))
                {
                    transforms.Add(newItem);
                }
            }
            //get magic books
            foreach (string name in save.magicBookNames)
            {
                Item newItem = allItems.Find(item => item.itemName == name);
                if (newItem != null && !magicBooks.Contains(newItem))
                {
                    magicBooks.Add(newItem);
                }
            }
            //get magics
            foreach (string name in save.magicNames)
            {
                // Spells are matched by magicName against allMagics.
                Magic newMagic = allMagics.Find(magic => magic.magicName == name);

                if (newMagic != null && !magics.Contains(newMagic))
                {
                    magics.Add(newMagic);
                }
            }
            print("(LoadGame)current exp : " + save.currentExp);
        }
        else
        {
            Debug.Log("No game saved!");
        }
    }
}

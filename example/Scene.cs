// The game's scene, built in code as Unity's scene file would hold it: the game's own components
// with their inspector fields set, blank placeholders for the art, and inactive objects for what is
// hidden at start and for the prefabs.
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scene
{
    // The player Animator's state behaviour; the host calls it when the Animator enters a state.
    public static StateRandom playerState;

    /// <summary>
    /// Build runs before the first frame, so every reference and value set here is in place when
    /// that frame sends Awake and OnEnable to the active objects. Objects left inactive here get
    /// neither until they are activated.
    /// </summary>
    public static void Build()
    {
        // Arguments go to magicName, mp, hp and delay. Blood To Soul sets hp 20 and mp 0; the
        // other two set mp and leave hp at 0.
        Magic tripleArrow = NewMagic("Triple Arrow", 10, 0, 3);
        Magic bloodToSoul = NewMagic("Blood To Soul", 0, 20, 3);
        Magic hurricane = NewMagic("Hurricane", 20, 0, 3);
        // Arguments go to type, English name, Korean name, price and power. The Pass Arrow and the
        // skill books have power 0.
        Item[] bows =
        {
            NewItem(ItemType.Bow, "Wooden Bow", "나무 활", 100, 5),
            NewItem(ItemType.Bow, "Long Bow", "장궁", 300, 10),
        };
        Item[] arrows =
        {
            NewItem(ItemType.Arrow, "Fire Arrow", "불화살", 80, 3),
            NewItem(ItemType.PassArrow, "Pass Arrow", "관통 화살", 200, 0),
        };
        Item[] transforms =
        {
            NewItem(ItemType.Transform, "Wolf", "늑대", 150, 20),
            NewItem(ItemType.Transform, "Dragon", "드래곤", 400, 40),
        };
        // Each skill book takes its magic's name as its itemName, so a book and the magic it
        // teaches share one name.
        Item[] books =
        {
            NewItem(ItemType.SkillBook, tripleArrow.magicName, "트리플 애로우", 120, 0),
            NewItem(ItemType.SkillBook, bloodToSoul.magicName, "블러드 투 소울", 120, 0),
            NewItem(ItemType.SkillBook, hurricane.magicName, "허리케인", 120, 0),
        };
        // The indices follow the order of the books array above; a change to that order must be
        // matched here.
        books[0].magic = tripleArrow;
        books[1].magic = bloodToSoul;
        books[2].magic = hurricane;
        foreach (Item item in transforms)
        {
            // Each transform gets a placeholder controller named after it, such as
            // "WolfController". The same objects are added to info.controllers below, so the item
            // and the list point at one instance.
            item.controller = Asset<AnimatorOverrideController>(item.itemName + "Controller");
        }

        // All five player components sit on this one object, so GetComponent from any of them
        // finds the others. ShootPoint is the player's only child.
        GameObject player = new GameObject("Player");
        Animator animator = player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        player.AddComponent<Player>();
        PlayerInformation info = player.AddComponent<PlayerInformation>();
        PlayerControl control = player.AddComponent<PlayerControl>();
        Child("ShootPoint", player);
        // Not attached to any object, so no frame ever calls it; Host's "state" command calls it
        // directly.
        playerState = new StateRandom();

        // allItems keeps this order: two bows, two arrows, two transforms, then three books, nine
        // items in all.
        foreach (Item[] items in new[] { bows, arrows, transforms, books })
        {
            info.allItems.AddRange(items);
        }
        info.allMagics.AddRange(new[] { tripleArrow, bloodToSoul, hurricane });
        foreach (Item item in transforms)
        {
            info.controllers.Add(item.controller);
        }
        // hp and mp start at their maxima.
        info.hpMax = 100;
        info.mpMax = 50;
        info.hp = 100;
        info.mp = 50;
        info.gold = 1000;
        info.diameterPerLevel = 1.5f;
        info.increasedHpPerLevel = 10;
        info.increasedMpPerLevel = 5;
        info.fasterTimeMax = 10;
        info.fasterValue = 0.5f;
        info.transformMaxTime = 30;
        info.defaultController = Asset<AnimatorOverrideController>("DefaultController");
        info.tripleArrowShootingTimes = 3;
        info.tripleArrowSpeed = 1;
        // The Animator starts on the same controller object that info keeps as its default.
        animator.runtimeAnimatorController = info.defaultController;

        control.animator = animator;
        // Index 0 is the plain Arrow prefab and index 1 the PassArrow prefab.
        control.arrows = new[] { Prefab("Arrow"), Prefab("PassArrow") };
        control.blood = Prefab("Blood");
        control.revivalEffect = Prefab("RevivalEffect");
        control.bloodToSoulEffect = Prefab("BloodToSoulEffect");
        control.tripleArrowEffect = Prefab("TripleArrowEffect");
        control.hurricaneEffect = Prefab("HurricaneEffect");
        control.audioClips = new[] { Asset<AudioClip>("BowSound1"), Asset<AudioClip>("BowSound2") };
        control.tripleArrow = tripleArrow;
        control.bloodToSoul = bloodToSoul;
        control.hurricane = hurricane;
        control.maxHurricaneTime = 5;
        control.hurricaneSpeed = 1;

        // HUD
        GameObject hud = new GameObject("HUD");
        // StatesBar's fields are private, so Set fills them using the exact field names in the two
        // arrays below. A name that matches no field makes Set throw.
        GameObject statesBar = Child("StatesBar", hud);
        StatesBar bar = statesBar.AddComponent<StatesBar>();
        foreach (string gage in new[] { "hpGage", "greenGage", "mpGage" })
        {
            Set(bar, gage, Child(gage, statesBar).AddComponent<Image>());
        }
        foreach (string text in new[] { "hpText", "greenText", "mpText" })
        {
            Set(bar, text, Label(text, statesBar));
        }
        GameObject smallHealthBar = Child("SmallHealthBar", hud);
        smallHealthBar.AddComponent<Image>();
        smallHealthBar.AddComponent<SmallHealthBar>();
        GameObject levelText = Child("LevelText", hud);
        levelText.AddComponent<Text>();
        // LevelText shows its text on its own object's Text and keeps a child label for the exp
        // percent.
        levelText.AddComponent<LevelText>().expPercentText = Label("ExpPercentText", levelText);

        Button startPause = MakeButton("StartPause", hud, null);
        // The listener is added after MakeButton because its target, the StartPauseGame component,
        // is only added to the button's own object in this statement.
        startPause.onClick.AddListener(startPause.gameObject.AddComponent<StartPauseGame>().StartOrPauseGame);
        Label("Label", startPause.gameObject).gameObject.AddComponent<LocalizedText>();

        control.revivalButton = MakeButton("Revival", hud, control.Revival);
        // The Revival button starts inactive, so Host.Tap reports it as hidden until it is
        // activated.
        control.revivalButton.gameObject.SetActive(false);

        GameObject magicBar = Child("MagicBar", hud);
        magicBar.tag = "MagicBar";
        MagicButton(magicBar, tripleArrow, control.ShootTripleArrow);
        MagicButton(magicBar, bloodToSoul, control.BloodToSoul);
        MagicButton(magicBar, hurricane, control.Hurricane);

        Button potionButton = MakeButton("RedPotion", hud, null);
        RedPotion potion = potionButton.gameObject.AddComponent<RedPotion>();
        potionButton.onClick.AddListener(potion.UseRedPotion);
        potion.priceText = Label("PriceText", potionButton.gameObject);
        // The potion's private fields are set by name: min 10, max 20, redPotionPrice 30, delayMax
        // 5.
        Set(potion, "min", 10);
        Set(potion, "max", 20);
        Set(potion, "redPotionPrice", 30);
        Set(potion, "delayMax", 5f);
        Set(potion, "redPotionEffect", Prefab("RedPotionEffect"));

        // Its Awake runs in the first frame and reads the language file, so that file must exist
        // under StreamingAssets before the game starts.
        new GameObject("LocalizationManager").AddComponent<LocalizationManager>();
        new GameObject("EnemyMaker").AddComponent<EnemyMaker>().maxNumberOfEnemy = 5;

        // Shop
        GameObject shop = new GameObject("Shop");
        // Shop holds the canvas, plus the OpenShop button outside it. Because the canvas is made
        // inactive at the end of Build, OpenShop is the only shop button that can be tapped at
        // start.
        GameObject canvas = Child("ShopCanvas", shop);
        ShowHideShop showHideShop = shop.AddComponent<ShowHideShop>();
        showHideShop.canvas = canvas;
        showHideShop.buttionOutside = MakeButton("OpenShop", shop, null);
        showHideShop.buttonComponentInPanel = MakeButton("CloseShop", canvas, null);
        // WindowManager sits on the canvas and holds the two windows that the two buttons below
        // act on.
        WindowManager windows = canvas.AddComponent<WindowManager>();
        windows.shopWindow = Child("ShopWindow", canvas);
        windows.transformWindow = Child("TransformWindow", canvas);
        MakeButton("ShopWindowButton", canvas, windows.ShopWindowButton);
        Button transformWindowButton = MakeButton("TransformWindowButton", canvas, windows.TransformWindowButton);
        transformWindowButton.gameObject.AddComponent<Image>();
        transformWindowButton.gameObject.AddComponent<TransformButton>();

        // ScrollView contains Content, which carries the ShopScrollList. Its four lists hold the
        // same item objects as allItems.
        GameObject scrollView = Child("ScrollView", windows.shopWindow);
        scrollView.AddComponent<ScrollRect>();
        GameObject content = Child("Content", scrollView);
        ShopScrollList list = content.AddComponent<ShopScrollList>();
        list.contentPanel = content.transform;
        list.bowList.AddRange(bows);
        list.arrowList.AddRange(arrows);
        list.transformList.AddRange(transforms);
        list.magicList.AddRange(books);
        // The slot prefab is built inactive, with its Button, three labels and an icon as
        // children. When Engine.Copy makes a copy, it repoints these fields at the copy's own
        // children.
        GameObject slotPrefab = Prefab("Slot");
        Slot slot = slotPrefab.AddComponent<Slot>();
        slot.buttonComponent = slotPrefab.AddComponent<Button>();
        slot.nameText = Label("Name", slotPrefab);
        slot.priceText = Label("Price", slotPrefab);
        slot.descriptionText = Label("Description", slotPrefab);
        slot.iconImage = Child("Icon", slotPrefab).AddComponent<Image>();
        list.slotObjectPool = Pool("SlotPool", windows.shopWindow, slotPrefab);
        // The four list buttons each call a different refresh method on the same ShopScrollList.
        MakeButton("BowList", windows.shopWindow, list.RefreshDisplayAsBowList);
        MakeButton("ArrowList", windows.shopWindow, list.RefreshDisplayAsArrowList);
        MakeButton("ChangeList", windows.shopWindow, list.RefreshDisplayAsChangeList);
        MakeButton("MagicList", windows.shopWindow, list.RefreshDisplayAsMagicList);

        GameObject transformContent = Child("TransformContent", windows.transformWindow);
        transformContent.tag = "TransformContent";
        TransformScrollList transformList = transformContent.AddComponent<TransformScrollList>();
        transformList.contentPanel = transformContent.transform;
        transformList.transformList.AddRange(transforms);
        // Same layout as the slot prefab above, but for transforms.
        GameObject transformSlotPrefab = Prefab("TransformSlot");
        TransformSlot transformSlot = transformSlotPrefab.AddComponent<TransformSlot>();
        transformSlot.transformButtonComponent = transformSlotPrefab.AddComponent<Button>();
        transformSlot.transformName = Label("Name", transformSlotPrefab);
        transformSlot.transformPrice = Label("Price", transformSlotPrefab);
        transformSlot.transformImage = Child("Image", transformSlotPrefab).AddComponent<Image>();
        transformList.pool = Pool("TransformSlotPool", windows.transformWindow, transformSlotPrefab);

        // The transform window is switched off by itself as well, so it stays hidden when the
        // canvas is shown again. The shop window is still active itself, so it shows along with
        // the canvas.
        windows.transformWindow.SetActive(false);
        canvas.SetActive(false);
    }

    /// <summary>
    /// The magic and its image are blank placeholders; the image is named after the magic plus
    /// "Image".
    /// </summary>
    static Magic NewMagic(string name, int mp, int hp, float delay)
    {
        Magic magic = Asset<Magic>(name);
        magic.magicName = name;
        magic.image = Asset<Sprite>(name + "Image");
        magic.mp = mp;
        magic.hp = hp;
        magic.delay = delay;
        return magic;
    }

    static Item NewItem(ItemType type, string name, string koreanName, int price, int power)
    {
        Item item = Asset<Item>(name);
        item.itemType = type;
        item.itemName = name;
        item.itemName_Kor = koreanName;
        // Descriptions are built from the type and names, e.g. "Bow: Wooden Bow", and the icon is
        // named e.g. "Wooden BowIcon".
        item.itemDescription = type + ": " + name;
        item.itemDescription_Kor = koreanName + " (" + type + ")";
        item.itemIcon = Asset<Sprite>(name + "Icon");
        item.itemPrice = price;
        item.itemPower = power;
        return item;
    }

    // Art is a blank placeholder with a name.
    static T Asset<T>(string name) where T : Object, new()
    {
        // The new() constraint limits this to types with a public parameterless constructor; the
        // object gets nothing but its name.
        return new T { name = name };
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    // A prefab is kept inactive, so that it stays out of the frames.
    static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        // Inactive and parentless, a prefab is passed over by every frame and never gets Awake.
        // Only copies made from it run.
        prefab.SetActive(false);
        return prefab;
    }

    static Text Label(string name, GameObject parent)
    {
        return Child(name, parent).AddComponent<Text>();
    }

    static Button MakeButton(string name, GameObject parent, UnityAction onClick)
    {
        Button button = Child(name, parent).AddComponent<Button>();
        // A null listener is skipped, for buttons whose listener is added after they are made.
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    static void MagicButton(GameObject magicBar, Magic magic, UnityAction cast)
    {
        // Spaces are dropped from the names: "TripleArrowButton", "BloodToSoulButton",
        // "HurricaneButton".
        Button button = MakeButton(magic.magicName.Replace(" ", "") + "Button", magicBar, cast);
        // Each magic button starts not interactable, so Host.Tap refuses it until something makes
        // it interactable.
        button.interactable = false;
        button.gameObject.AddComponent<MagicMpHp>().magic = magic;
    }

    static SimpleObjectPool Pool(string name, GameObject parent, GameObject prefab)
    {
        SimpleObjectPool pool = Child(name, parent).AddComponent<SimpleObjectPool>();
        pool.prefab = prefab;
        return pool;
    }

    // Private [SerializeField] fields are set as Unity's loader sets them.
    static void Set(object target, string field, object value)
    {
        // GetField with only Instance and NonPublic finds non-public fields. It finds neither
        // public fields nor private fields declared in a base class. In either case the FieldInfo
        // is null, and SetValue then throws NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}

// Each job of the game, played through the example's scene and host as a player plays it, then
// the rules that the jobs rest on.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test reads and writes static singletons and the Engine's one scene, so the assembly
/// attribute above runs the tests one at a time; xUnit makes a new instance for each test, so the
/// constructor resets that state before each one.
/// </summary>
public class GameTests
{
    /// <summary>
    /// These are read anew on each use, so a test that calls NewScene sees whichever instances are
    /// current after it.
    /// </summary>
    static PlayerInformation Info => PlayerInformation.instance;
    static PlayerControl Control => PlayerControl.instance;
    static Animator Animator => Player.instance.GetComponent<Animator>();

    public GameTests()
    {
        // The invariant culture gives English labels and fixed number formats such as "13%"; the
        // Korean test sets its own culture, and the next test's constructor sets this one again.
        CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        // A new temporary folder for each test means each test starts with no save file, so one
        // test's pause or quit save is never loaded by another test.
        Application.persistentDataPath = System.IO.Directory.CreateTempSubdirectory().FullName;
        NewScene();
    }

    static void NewScene()
    {
        Engine.Reset();
        Scene.Build();
        // This runs a frame of zero seconds, after which the first test expects the HUD texts
        // already filled in.
        Engine.Frame(0);
    }

    /// <summary>
    /// The lines run in order, and each one is a single input to the host.
    /// </summary>
    static void Run(params string[] lines)
    {
        foreach (string line in lines) Host.Execute(line);
    }

    /// <summary>
    /// Buying the spell in the shop costs gold, and the last tap leaves the shop closed again.
    /// </summary>
    static void Learn(string magic) => Run("tap OpenShop", "tap MagicList", "tap " + magic, "tap CloseShop");

    /// <summary>
    /// First throws when no object has the name, and when several share it only the first counts,
    /// which is why row children are looked up through each row's Transform.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.First(go => go.name == name);

    static string TextOf(string name) => Find(name).GetComponent<Text>().text;

    /// <summary>
    /// Rows come back in child order, and RowNames compares names in that same order.
    /// </summary>
    static Transform[] Rows(string content) => Enumerable.Range(0, Find(content).transform.childCount).Select(Find(content).transform.GetChild).ToArray();

    static string[] RowNames(string content) => Rows(content).Select(row => row.Find("Name").GetComponent<Text>().text).ToArray();

    /// <summary>
    /// Single throws unless exactly one row shows the name.
    /// </summary>
    static Button Row(string content, string name) => Rows(content).Single(row => row.Find("Name").GetComponent<Text>().text == name).GetComponent<Button>();

    [Fact]
    public void StartShowsTheHudOnTheScenesValues()
    {
        Assert.Equal("100 / 100", TextOf("hpText"));
        Assert.Equal("50 / 50", TextOf("mpText"));
        Assert.Equal("0 / 10sec", TextOf("greenText"));
        Assert.Equal("1", TextOf("LevelText"));
        Assert.Equal("0%", TextOf("ExpPercentText"));
        Assert.Equal(1000, Info.gold);
    }

    [Fact]
    public void MakeArrowShootsTheArrowOfTheOwnedPassArrows()
    {
        Info.passArrows.Add(Info.allItems.Find(item => item.itemType == ItemType.PassArrow));
        // With the count at 2, one shot spends one of it and leaves 1.
        Info.tripleArrowFrom3To0 = 2;
        Run("event MakeArrow");
        Assert.Equal("PassArrow(Clone)", Find("ShootPoint").transform.GetChild(0).gameObject.name);
        Assert.Equal(1, Info.tripleArrowFrom3To0);
        Assert.Contains(Player.instance.GetComponent<AudioSource>().clip, Control.audioClips);
    }

    [Fact]
    public void TripleArrowSpendsMpAndSpeedsUpTheNextShots()
    {
        Learn("Triple Arrow");
        Run("tap TripleArrowButton");
        Assert.Equal(40, Info.mp);
        Assert.Equal(3, Info.tripleArrowFrom3To0);
        Assert.Equal(2, Animator.speed);
        // A second tap while the three quick shots remain costs nothing, so mp stays at 40.
        Run("tap TripleArrowButton");
        Assert.Equal(40, Info.mp);
    }

    [Fact]
    public void BloodToSoulTurnsHpIntoMpWithAGesture()
    {
        Learn("Blood To Soul");
        Learn("Triple Arrow");
        // Mp is set after both purchases, so the exchange starts from 20: the spell takes 20 hp
        // and gives 15 mp, so hp goes from 100 to 80 and mp from 20 to 35.
        Info.mp = 20;
        Run("tap BloodToSoulButton");
        Assert.Equal(80, Info.hp);
        Assert.Equal(35, Info.mp);
        Assert.False(Animator.GetBool("Attack"));
        Assert.True(Animator.GetBool("Gesture"));
        // EndGesture ends the gesture, and only then is the attack back on.
        Run("event EndGesture", "tap TripleArrowButton");
        Assert.True(Animator.GetBool("Attack"));
        Assert.Equal(35, Info.mp);
    }

    [Fact]
    public void HurricaneSpeedsUpTheAnimatorUntilItsTimeRunsOut()
    {
        Learn("Hurricane");
        Run("tap HurricaneButton", "tap HurricaneButton");
        Assert.Equal(30, Info.mp);
        Assert.Equal(2, Animator.speed);
        // Waiting just over five seconds is enough for the animator to drop back to speed 1.
        Run("wait 5.1");
        Assert.Equal(1, Animator.speed);
    }

    [Fact]
    public void HitsLowerHpAndDeathCostsATenthOfTheNeededExp()
    {
        Run("exp 50", "hit 30");
        Assert.Equal(70, Info.hp);
        Assert.Contains(Engine.objects, go => go.name == "Blood(Clone)");
        Assert.True(Animator.GetBool("Attack"));
        // The second hit takes hp from 70 to 0, and the attack stops even before the Die event.
        Run("hit 70");
        Assert.False(Animator.GetBool("Attack"));
        Run("event Die");
        Assert.True(Find("Revival").activeSelf);
        // Dying costs a tenth of the 100 exp that level 1 needs, so 50 falls to 40.
        Assert.Equal(40, Info.currentExp);
    }

    [Fact]
    public void RevivalRefillsHpAndMpAndHidesItsButton()
    {
        // Mp is lowered first, so the refill to 50 is seen.
        Info.mp = 10;
        Run("hit 100", "event Die", "tap Revival");
        Assert.Equal(100, Info.hp);
        Assert.Equal(50, Info.mp);
        Assert.False(Find("Revival").activeSelf);
        Assert.True(Animator.GetBool("Attack"));
    }

    [Fact]
    public void ExpRaisesTheLevelAndTheMaxima()
    {
        Run("exp 120");
        Assert.Equal("2", TextOf("LevelText"));
        // Level 1 needs 100, so 20 of the 120 carry over; the maxima grow by a tenth, 100 to 110
        // and 50 to 55.
        Assert.Equal("13%", TextOf("ExpPercentText"));
        Assert.Equal(110, Info.hpMax);
        Assert.Equal(55, Info.mpMax);
    }

    [Fact]
    public void RedPotionHealsForItsPriceUnlessCoolingDownOrTooDear()
    {
        Info.hp = 50;
        Run("tap RedPotion");
        // A potion costs 30 gold and heals somewhere between 10 and 20.
        Assert.InRange(Info.hp, 60, 70);
        Assert.Equal(970, Info.gold);
        int hp = Info.hp;
        Run("tap RedPotion");
        Assert.Equal(hp, Info.hp);
        Assert.Equal(970, Info.gold);
        Info.gold = 10;
        // After six seconds the cooldown no longer applies, but 10 gold is less than the price, so
        // hp stays unchanged.
        Run("wait 6", "tap RedPotion");
        Assert.Equal(hp, Info.hp);
    }

    [Fact]
    public void StartPauseTogglesTimeAndItsLabel()
    {
        Assert.Equal("Pause", TextOf("Label"));
        Run("tap StartPause");
        // A time scale of 0 stops game time, and tapping the button again sets it back to 1.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Start", TextOf("Label"));
        Run("tap Start");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Pause", TextOf("Label"));
    }

    [Fact]
    public void KoreanCultureShowsKoreanLabelsAndItemNames()
    {
        // The scene is rebuilt after the culture changes, so the labels and item names are read in
        // Korean.
        CultureInfo.CurrentUICulture = new CultureInfo("ko-KR");
        NewScene();
        Assert.Equal("일시정지", TextOf("Label"));
        Run("tap StartPause", "tap OpenShop");
        Assert.Equal("시작", TextOf("Label"));
        Assert.Equal(new[] { "나무 활", "장궁" }, RowNames("Content"));
    }

    [Fact]
    public void ShopOpensAndClosesAndShowsOneWindowAtATime()
    {
        Run("tap OpenShop");
        Assert.True(Find("ShopCanvas").activeSelf);
        Assert.False(Find("OpenShop").activeSelf);
        Run("tap TransformWindowButton");
        Assert.True(Find("TransformWindow").activeSelf);
        Assert.False(Find("ShopWindow").activeSelf);
        Run("tap ShopWindowButton");
        Assert.True(Find("ShopWindow").activeSelf);
        Assert.False(Find("TransformWindow").activeSelf);
        Run("tap CloseShop");
        Assert.False(Find("ShopCanvas").activeSelf);
        Assert.True(Find("OpenShop").activeSelf);
    }

    [Fact]
    public void ShopListsShowTheirItemsThroughThePool()
    {
        Run("tap OpenShop");
        Assert.Equal(new[] { "Wooden Bow", "Long Bow" }, RowNames("Content"));
        Run("tap MagicList");
        Assert.Equal(new[] { "Triple Arrow", "Blood To Soul", "Hurricane" }, RowNames("Content"));
        Assert.False(Find("HurricaneButton").GetComponent<Button>().interactable);
        Run("tap BowList", "tap Wooden Bow", "tap ArrowList", "tap BowList");
        // Four list changes leave only three slot copies, the length of the longest list, because
        // rows go back to the pool and are used again.
        Assert.Equal(3, Engine.objects.Count(go => go.name == "Slot(Clone)"));
        // An owned bow's row can no longer be tapped.
        Assert.False(Row("Content", "Wooden Bow").interactable);
        Assert.True(Row("Content", "Long Bow").interactable);
    }

    [Fact]
    public void BuyingChargesAndRecordsEachKindOfItem()
    {
        Info.gold = 2000;
        // The cap is read before buying, so the test can show that the purchases raised it.
        int enemyCap = EnemyMaker.instance.maxNumberOfEnemy;
        Run("tap OpenShop", "tap Long Bow", "tap ArrowList", "tap Fire Arrow", "tap Pass Arrow");
        Run("tap ChangeList", "tap Dragon", "tap MagicList", "tap Hurricane");
        // The seven purchases cost 1100 of the 2000 gold.
        Assert.Equal(900, Info.gold);
        Assert.Equal("Long Bow", Info.bows.Single().itemName);
        Assert.Equal("Fire Arrow", Info.arrows.Single().itemName);
        Assert.Equal("Pass Arrow", Info.passArrows.Single().itemName);
        Assert.True(EnemyMaker.instance.maxNumberOfEnemy > enemyCap);
        Assert.Equal("Dragon", Info.transforms.Single().itemName);
        Assert.Equal("Hurricane", Info.magics.Single().magicName);
        Assert.True(Find("HurricaneButton").GetComponent<Button>().interactable);
        Info.gold = 50;
        Run("tap BowList", "tap Wooden Bow");
        // When the price is above the gold, the purchase charges nothing and records nothing.
        Assert.Equal(50, Info.gold);
        Assert.Single(Info.bows);
    }

    [Fact]
    public void TransformChargesAndChangesTheControllerUntilItsTimeRunsOut()
    {
        Run("tap OpenShop", "tap ChangeList", "tap Wolf", "tap TransformWindowButton");
        // Only an owned transform's row can be tapped in the transform window.
        Assert.True(Row("TransformContent", "Wolf").interactable);
        Assert.False(Row("TransformContent", "Dragon").interactable);
        Run("tap Wolf");
        // Buying the wolf and then changing into it cost 300 of the 1000 gold in all.
        Assert.Equal(700, Info.gold);
        Assert.Equal("WolfController", Animator.runtimeAnimatorController.name);
        Assert.Equal(30, Info.restTransformTime);
        Assert.Equal(20, Info.transformDamage);
        // Just over the 30 seconds of rest time, the default controller is back and the extra
        // damage is gone.
        Run("wait 30.1");
        Assert.Equal("DefaultController", Animator.runtimeAnimatorController.name);
        Assert.Equal(0, Info.transformDamage);
    }

    [Fact]
    public void PauseAndQuitSaveAndANewSceneRestores()
    {
        Run("tap OpenShop", "tap Wooden Bow", "exp 120", "pause");
        NewScene();
        // The saved values come back: 1000 less the bow's price, and the level reached with exp
        // 120.
        Assert.Equal(900, Info.gold);
        Assert.Equal(2, Info.level);
        Assert.Equal("Wooden Bow", Info.bows.Single().itemName);
        Run("hit 30", "quit");
        NewScene();
        Assert.Equal(80, Info.hp);
        // An unfinished JSON object in the save file makes the next scene start on its own values,
        // 1000 gold and level 1.
        System.IO.File.WriteAllText(Application.persistentDataPath + Path.information, "{");
        NewScene();
        Assert.Equal(1000, Info.gold);
        Assert.Equal(1, Info.level);
    }

    [Fact]
    public void StateEntryPutsARandomOnTheAnimator()
    {
        Run("state");
        // Using float.Epsilon as the lower bound rules out exactly 0, so the value must have been
        // set rather than left at its default.
        Assert.InRange(Animator.GetFloat("Random"), float.Epsilon, 1);
    }

    [Fact]
    public void NeededExpGrowsPerLevelAndOneAssignmentLevelsUpOnce()
    {
        Assert.Equal(100, Info.neededExp);
        Info.level = 3;
        Assert.Equal(225, Info.neededExp);
        Info.level = 1;
        Info.currentExp = 300;
        Assert.Equal(2, Info.level);
        // Setting 300 at level 1 pays the 100 needed for level 2 only once, and leaves 200 even
        // though that is not below the next need.
        Assert.Equal(200, Info.currentExp);
    }

    [Fact]
    public void GoldFloorsAtZeroAndHpClampsOnlyAbove()
    {
        Info.gold = -5;
        Assert.Equal(0, Info.gold);
        Info.hp = 500;
        // Hp is capped at hpMax from above, but a value below zero is kept as it is.
        Assert.Equal(100, Info.hp);
        Info.hp = -20;
        Assert.Equal(-20, Info.hp);
    }

    [Fact]
    public void AnimatorSpeedStacksTheBuffs()
    {
        Control.isFaster = true;
        Control.currentHurricaneTime = 1;
        Info.tripleArrowFrom3To0 = 1;
        // On their own, triple arrow and Hurricane each gave speed 2 in the tests above; all three
        // buffs together give 3.5, and the "speed" parameter carries the same value.
        Assert.Equal(3.5f, Animator.speed);
        Assert.Equal(3.5f, Animator.GetFloat("speed"));
    }

    [Fact]
    public void PoolDestroysAnObjectItDidNotSpawn()
    {
        GameObject stranger = new GameObject("Stranger");
        stranger.transform.SetParent(Find("Content").transform);
        // The object was never spawned by the pool, so it leaves the list at once and is destroyed
        // on the next frame.
        Find("SlotPool").GetComponent<SimpleObjectPool>().ReturnObject(stranger);
        Assert.Empty(Rows("Content"));
        Engine.Frame(0);
        // The stub's == counts a destroyed object as null, which is what this check relies on.
        Assert.True(stranger == null);
    }

    [Fact]
    public void DeadPlayerIgnoresHitsAndSpells()
    {
        Control.isDied = true;
        Run("hit 10");
        // The spells are called directly rather than tapped, so nothing in the UI can block them
        // first.
        Control.ShootTripleArrow();
        Control.BloodToSoul();
        Control.Hurricane();
        Assert.Equal(100, Info.hp);
        Assert.Equal(50, Info.mp);
        // A delay still at 0 shows that no spell started.
        Assert.Equal(0, Control.magicDelayCurrnt);
    }
}

// The egg hunt: Tamago hub, TamagoMap<n>, pick-ups, hatching, steps, NPCs, egg book, debug panel.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests the egg hunt from the hub through the numbered maps: walking, pick-ups, egg hatching, step
/// limits, NPCs, the egg book and the debug panel. ToMap1 enters the hub through Game.ToHub,
/// optionally running a callback on the save first, then picks map 1 at the floor changer. Tests
/// tap world positions to walk the hero there, wait simulated time, and read Game.Save.tamagoData,
/// scene names and screen text. The hero and the hunt canvas are shared singletons (Hero.s_hero,
/// TamagoCanvas.s_TamagoCanvas) that stay alive across map loads until the hunt is left.
/// RunOutOfSteps is shared with the shop tests.
/// </summary>
public class TamagoTests
{
    /// <summary>Hub, then map 1 chosen through the floor changer's panel, the first-play lines clicked through.</summary>
    internal static string ToMap1(System.Action beforeTamago = null)
    {
        // The callback changes the save before the hunt is entered, so values such as walkLimit
        // are derived from it.
        string data = Game.ToHub(beforeTamago);
        // The floor changer is at 0 −4. The four clicks close map 1's first-play lines.
        Game.Do("tap 0 -4", "wait 2", "button Map1", "button YesButton", "wait 2", "click", "click", "click", "click");
        Assert.Equal("TamagoMap1", Game.SceneName);
        return data;
    }

    /// <summary>
    /// Read through Game.Save on each use, so it follows a reload by Game.Use.
    /// </summary>
    static TamagoData Data => Game.Save.tamagoData;
    static Vector3 HeroPos => Hero.s_hero.transform.position;
    static bool Shown(string path) { var g = Commands.FindObject(path); return g != null && g.activeInHierarchy; }

    [Fact]
    public void EnteringTheHuntSetsStepsFromLevelCarriesPaidItemsAndKeepsHeroAndCanvasAcrossMaps()
    {
        Game.ToHub(() =>
        {
            Game.Save.heroData.exp = 227;   // level 3
            Data.gotGold = 70;
            Game.Save.haveTamagoItemList = new List<ItemMaster> { new ItemMaster { ItemNumber = 6, Count = 2 } };
        });
        // Level 3 gives 120 steps, against 100 at the start in the floor changer test.
        Assert.Equal(120, Data.walkLimit);
        // Entering resets the hunt's gold.
        Assert.Equal(0, Data.gotGold);
        // The carried items move from haveTamagoItemList into haveKakinItemList.
        Assert.Equal(6, Assert.Single(Game.Save.haveKakinItemList).ItemNumber);
        Assert.NotNull(Game.Find<LoadCanvas>());
        Assert.NotNull(Game.Find<Fade>());
        var hero = Hero.s_hero; var canvas = TamagoCanvas.s_TamagoCanvas; var table = canvas.monsterTable;
        Assert.NotNull(TouchPoint.nextPointObject);

        Game.Do("tap 0 -4", "wait 2", "button Map1", "button YesButton", "wait 2");
        Assert.Equal("TamagoMap1", Game.SceneName);
        // The same hero and canvas objects survive the load of TamagoMap1.
        Assert.Same(hero, Hero.s_hero);
        Assert.Same(canvas, TamagoCanvas.s_TamagoCanvas);
        Game.Do("scene Tamago");   // a second canvas and hero remove themselves; the tables stay loaded once
        Game.Do("wait 0.2");
        Assert.Single(Object.FindObjectsOfType<TamagoCanvas>());
        Assert.Single(Object.FindObjectsOfType<Hero>());
        Assert.Same(table, TamagoCanvas.s_TamagoCanvas.monsterTable);
        Assert.Empty(Game.Errors);
    }

    [Fact]
    public void StepAllowanceIsCappedAt1000()
    {
        // A huge amount of exp would give far more than 1000 steps; the cap keeps it at 1000.
        Game.ToHub(() => Game.Save.heroData.exp = 1000000);
        Assert.Equal(1000, Data.walkLimit);
    }

    [Fact]
    public void FloorChangerOpensUnlockedMapsAndYesLoadsTheMapWithStepCounter()
    {
        Game.ToHub();
        Game.Do("tap 0 -4", "wait 2");   // the hub's floor changer
        Assert.True(Shown("SelectMapPanel"));
        Assert.True(Shown("Map1"));
        // Map 2 is locked for a fresh hero.
        Assert.False(Shown("Map2"));
        Game.Do("button Map1");
        Assert.Equal("はじまりの草原", Commands.FindObject("KakuninName").GetComponent<Text>().text);
        // No closes only the confirmation and leaves the map list open.
        Game.Do("button NoButton");
        Assert.False(Shown("KakuninPanel"));
        Assert.True(Shown("SelectMapPanel"));
        Game.Do("button SelectMapPanel/CloseButton");
        Assert.False(Shown("SelectMapPanel"));
        // Closing the list clears the flag that blocks other panels.
        Assert.False(TamagoCanvas.isSomeThingPanelOpen);

        // Walks away to 0 0 and back, to open the changer a second time.
        Game.Do("tap 0 0", "wait 1", "tap 0 -4", "wait 2", "button Map1", "button YesButton", "wait 2");
        Assert.Equal("TamagoMap1", Game.SceneName);
        Assert.Equal("残り歩数100", Commands.FindObject("LimitText").GetComponent<Text>().text);
        var sound = Game.Find<SoundManager>();
        // The map plays BGM entry 2.
        Assert.Same(sound.BGM[2], ((AudioSource)Scenes.Get(sound, "BGMsource")).clip);

        // Clicks through the first-play lines and the ones on the way, then walks to the exit at 0
        // 8.
        Game.Do("click", "click", "click", "click", "tap 0 4", "wait 2", "click", "click", "tap 0 8", "wait 3");
        Assert.Equal("TamagoMap2", Game.SceneName);
        Assert.Equal(Vector3.zero, HeroPos);   // the new map's start point
        Assert.Empty(Game.Errors);
    }

    [Fact]
    public void TapWalksTheHeroDrainingTenStepsASecondFacingTheTapAndACollisionStopsIt()
    {
        ToMap1();
        Game.Do("tap -8 0");
        float start = Data.walkLimit;
        // One simulated second of walking costs about 10 steps, hence the 9.5 to 10.5 range.
        Engine.Run(1f);
        Assert.True(HeroPos.x < -1 && HeroPos.y == 0);
        // Each direction number is the first of its three walk frames: up 0, down 3, left 6, right
        // 9.
        Assert.Equal(6, Hero.s_hero.touchPoint.stateNumber);   // facing left: walk frames 6..8
        Assert.Contains(Hero.s_hero.transform.Find("HeroImage").GetComponent<SpriteRenderer>().sprite.name, new[] { "Hero/hero_6", "Hero/hero_7", "Hero/hero_8" });
        Assert.InRange(start - Data.walkLimit, 9.5f, 10.5f);
        Game.Do("wait 3");   // the stop zone is solid: the hero stops in front of it with its message
        // The hero stops between −7.3 and −6.9, in front of the stop zone at the left.
        Assert.InRange(HeroPos.x, -7.3f, -6.9f);
        Assert.Contains("せっかく街にきたんだ", Game.Screen());
        Game.Do("click", "click", "wait 1");
        // The hero is still there after the message, so the collision did not just pause the walk.
        Assert.InRange(HeroPos.x, -7.3f, -6.9f);
        float steps = Data.walkLimit;
        Game.Do("wait 1");
        Assert.Equal(steps, Data.walkLimit);   // standing still costs nothing

        Game.Do("tap -7 5");
        Assert.Equal(0, Hero.s_hero.touchPoint.stateNumber);
        Game.Do("tap -7 -5");
        Assert.Equal(3, Hero.s_hero.touchPoint.stateNumber);
        Game.Do("tap 0 0");
        // From x ≈ −7, the tap at 0 0 lies to the right, hence 9.
        Assert.Equal(9, Hero.s_hero.touchPoint.stateNumber);
        Assert.Empty(Game.Errors);
    }

    [Fact]
    public void TouchingAnEggPicksAMonsterOfItsRarityCountsAndSavesThenOpensTheEndPanel()
    {
        string data = ToMap1();
        Game.Do("tap 10 0", "wait 6");   // passes egg 0 first: it stops the hero
        // Egg 0 is the first egg touched.
        Assert.Equal(0, Data.nowGotTamago);
        // The monster is one of 0 and 1, the two monsters egg 0 can hatch.
        Assert.Contains(Data.nowGotMonster, new[] { 0, 1 });
        Assert.Equal(TamagoCanvas.s_TamagoCanvas.monsterTable.All[Data.nowGotMonster].MonsterName, Game.Save.successData.MonsterData.Name);
        // Touching an egg starts a raise with the hatched monster's name.
        Assert.True(Game.Save.isTraining);
        Assert.False(Shown("TamagoEndPanel"));
        Game.Do("click", "click", "click", "click");
        // The end panel opens only after the four clicks; the egg object is gone by then.
        Assert.True(Shown("TamagoEndPanel"));
        Assert.False(Shown("Tamago0"));

        Game.Use(data);   // saved on touch
        Assert.Equal(1, Game.Save.tamagoData.tamagoGotList[0]);
        Assert.Equal(1, Game.Save.tamagoData.monsterGotList[Game.Save.tamagoData.nowGotMonster]);
        Assert.Equal(1, Game.Save.tamagoData.totalGotTamagoCount);
    }

    [Fact]
    public void EachEggRarityTheLegendaryOneTooHatchesAMonsterOfThatRarity()
    {
        Game.ToHub();
        var table = TamagoCanvas.s_TamagoCanvas.monsterTable.All;
        // For each rarity 0 to 4, SelectMosnter returns an index whose table entry has that
        // rarity.
        for (int r = 0; r < 5; r++) Assert.Equal(r, table[TamagoObject.SelectMosnter(r)].Rarity);
    }

    [Fact]
    public void PickUpsAddGoldMoneyCrystalsTicketsAndItemsWithTheirMessages()
    {
        ToMap1();
        int money = Game.Save.successData.Money, crystal = Game.Save.crystal, ticket = Game.Save.pvpTicket;
        // Gold goes into the hunt's gotGold, not yet into Money.
        Game.Do("tap 0 4", "wait 2");
        Assert.Contains("ゴールド + 100 獲得！", Game.Screen());
        Assert.Equal(100, Data.gotGold);
        Game.Do("click", "click", "tap 3 4", "wait 2");
        // The money pick-up adds 300 straight to Money and leaves gotGold at 100.
        Assert.Equal(money + 300, Game.Save.successData.Money);
        Assert.Equal(100, Data.gotGold);
        Game.Do("click", "click", "tap -3 4", "wait 3");
        Assert.Contains("魔光石 + 5 獲得！", Game.Screen());
        Assert.Equal(crystal + 5, Game.Save.crystal);
        Game.Do("click", "click", "tap -6 4", "wait 2");
        Assert.Contains("対戦チケット + 1 獲得！", Game.Screen());
        Assert.Equal(ticket + 1, Game.Save.pvpTicket);
        Game.Do("click", "click");
        // Refills the steps, so the long walk to 6 4 does not run out.
        Data.walkLimit = 100;
        Game.Do("tap 6 4", "wait 6");
        Assert.Contains("やくそう を獲得！", Game.Screen());
        // The picked-up item is held once, as item 0 with count 1.
        var item = Assert.Single(Game.Save.haveKakinItemList);
        Assert.Equal(0, item.ItemNumber);
        Assert.Equal(1, item.Count);
        Assert.Empty(Game.Errors);
    }

    [Fact]
    public void HatchingFillsTheNameAfterTheDelayAndClosingSavesNameAndGoldThenLoadsIkusei()
    {
        string data = ToMap1();
        // Picks up 100 gold, then takes egg 0 at 6 0 and clicks to its end panel.
        Game.Do("tap 0 4", "wait 2", "click", "click", "tap 6 0", "wait 3", "click", "click", "click", "click");
        Assert.Equal("ふつうのタマゴ", Commands.FindObject("tamagoNameText").GetComponent<Text>().text);
        Assert.Equal("獲得ゴールド + 100 G", Commands.FindObject("gotGoldText").GetComponent<Text>().text);
        // closeButton stays hidden until the egg is hatched.
        Assert.False(Shown("closeButton"));
        // At 0.9 s the name field is not yet filled. By 1.3 s the monster's name is in it.
        Game.Do("button fukaButton", "wait 0.9");
        Assert.False(Shown("nameInputField"));
        Game.Do("wait 0.4");
        string monsterName = TamagoCanvas.s_TamagoCanvas.monsterTable.All[Data.nowGotMonster].MonsterName;
        Assert.Equal(monsterName, Commands.FindObject("nameInputField").GetComponent<InputField>().text);
        // Typing an empty name turns the close button off.
        Game.Do("type nameInputField ");
        Assert.Contains("cannot be pressed", Game.Do("button closeButton"));
        Game.Do("type nameInputField ポチ", "button closeButton", "wait 3");
        Assert.Equal("Ikusei", Game.SceneName);
        // Leaving for Ikusei destroys the hero and the canvas.
        Assert.Null(Object.FindObjectOfType<Hero>());
        Assert.Null(Object.FindObjectOfType<TamagoCanvas>());
        Game.Use(data);
        Assert.Equal("ポチ", Game.Save.successData.MonsterData.Name);
        // The 100 gold gathered in the hunt is added to Money on closing.
        Assert.Equal(100, Game.Save.successData.Money);
    }

    internal static void RunOutOfSteps()
    {
        // At 10 steps a second, 1 step runs out within the 0.5 s wait.
        Data.walkLimit = 1;
        Game.Do("tap 5 2", "wait 0.5");
        Assert.Equal("終了！", Commands.FindObject("LimitText").GetComponent<Text>().text);
        Game.Do("wait 2", "click", "click");
        Assert.True(Shown("TamagoLimitSelectPanel"));
    }

    [Fact]
    public void OutOfStepsBuyingStepsNeedsEnoughCrystals()
    {
        ToMap1();
        RunOutOfSteps();
        // 9 crystals is one short of the 10 the first step offer costs.
        Game.Save.crystal = 9;
        float steps = Data.walkLimit;
        Game.Do("button AddLimit0", "click");
        Assert.Contains("魔光石が足りない", Game.Screen());
        Assert.Equal(9, Game.Save.crystal);
        Assert.Equal(steps, Data.walkLimit);
        Game.Do("click");
        Game.Save.crystal = 10;   // exactly the cost is enough
        Game.Do("button AddLimit0");
        Assert.Equal(0, Game.Save.crystal);
        // The purchase adds 100 steps and closes the panel.
        Assert.Equal(steps + 100, Data.walkLimit);
        Assert.False(Shown("TamagoLimitSelectPanel"));
        // Walking works again, and the counter shows the remaining steps.
        Game.Do("click", "click", "tap -5 2", "wait 1");
        Assert.True(HeroPos.x < 0);
        Assert.StartsWith("残り歩数", Commands.FindObject("LimitText").GetComponent<Text>().text);
    }

    [Fact]
    public void DecliningToBuyStepsGivesTheFallbackEggAndOpensTheEndPanel()
    {
        ToMap1();
        RunOutOfSteps();
        // Declining gives egg 0, counted like a touched egg, and then opens the end panel.
        Game.Do("button TamagoLimitSelectPanel/CloseButton", "click", "click");
        Assert.Equal(1, Data.tamagoGotList[0]);
        Assert.Equal(1, Data.totalGotTamagoCount);
        Assert.Contains(Data.nowGotMonster, new[] { 0, 1 });
        Assert.True(Shown("TamagoEndPanel"));
        Assert.False(Shown("TamagoLimitPanel"));
    }

    [Fact]
    public void NpcsTalkEventNpcNoClosesAndYesLoadsItsEventWithoutTheHero()
    {
        ToMap1();
        // The sign at −8 −6 speaks when the hero reaches it.
        Game.Do("tap -8 -6", "wait 5");
        Assert.Contains("この先、タマゴの眠る地", Game.Screen());   // a sign
        Game.Do("click", "click", "tap 0 0", "wait 5", "tap 0 -4", "wait 2");
        Assert.Contains("村人: この先にタマゴがあるらしいよ。", Game.Screen());
        Game.Do("click", "click", "tap -3 -4", "wait 3");
        Assert.Contains("旅人: 面白い場所", Game.Screen());
        // cancelButton closes the event NPC's window and clears the panel flag.
        Game.Do("button cancelButton");
        Assert.False(TamagoCanvas.isSomeThingPanelOpen);
        Assert.Null(Commands.FindObject("Window(Clone)"));
        Data.walkLimit = 100;
        // Refills the steps, walks off and back to the event NPC, then confirms. Event 200 loads,
        // and the hunt's hero and canvas are left behind.
        Game.Do("tap -1 -2", "wait 1", "tap -3 -4", "wait 3", "button confirmButton", "wait 3");
        Assert.Equal("Event", Game.SceneName);
        Assert.Equal(200, Game.Save.successData.EventID);
        Assert.Null(Object.FindObjectOfType<Hero>());
        Assert.Null(Object.FindObjectOfType<TamagoCanvas>());   // the hunt's screen is left behind
        Assert.Empty(Game.Errors);
    }

    [Fact]
    public void FirstPlayLinesShowOncePerSlotAndReviewAsksOnceAfterTenEggs()
    {
        // With 10 eggs collected, entering the map asks for a review.
        ToMap1(() => Data.totalGotTamagoCount = 10);
        Game.Do("wait 1");
        Assert.Contains("レビュー", Game.Screen());
        Game.Do("button confirmButton");
        Assert.Contains(Engine.Log, l => l.StartsWith("OpenURL "));
        Assert.Equal(1, Data.reviewBoolInt);
        // Map 1's first-play slot is marked as seen.
        Assert.Equal(1, Data.firstPlayNumberList[1]);
        // A second load of map 1 shows neither the first-play lines nor the review window.
        Game.Do("scene TamagoMap1", "wait 1");
        Assert.Null(Commands.FindObject("Window(Clone)"));
        Assert.Null(Commands.FindObject("FirstPlayWindow"));
        Assert.Null(Commands.FindObject("ReviewWindow"));
        // Map 2 has its own slot, so its lines still show.
        Game.Do("scene TamagoMap2", "wait 1");
        Assert.Contains("ささやきの森", Game.Screen());   // another slot
    }

    [Fact]
    public void ObjectsHideByLevelAndByChance()
    {
        ToMap1();
        Assert.False(Commands.FindObject("LevelGold").activeSelf);   // appears from level 3
        Assert.True(Commands.FindObject("NPC").activeSelf);
        // 400 exp is above the 227 that gives level 3, so LevelGold appears after the reload.
        Game.Save.heroData.exp = 400;
        Game.Do("scene TamagoMap1", "wait 0.5");
        Assert.True(Commands.FindObject("LevelGold").activeSelf);

        // the bush goes 30 times in 100, the chance gold stays 20 times in 100
        int bush = 0, gold = 0;
        for (int i = 0; i < 100; i++)
        {
            // Each reload rolls both chances again.
            Game.Do("scene TamagoMap1");
            bush += Commands.FindObject("Bush") != null ? 1 : 0;
            gold += Commands.FindObject("ChanceGold") != null ? 1 : 0;
        }
        // Expected counts are 70 bushes and 20 gold in 100. The ranges give about ±15 and ±12 of
        // room for chance.
        Assert.InRange(bush, 55, 85);
        Assert.InRange(gold, 8, 32);
    }

    [Fact]
    public void EggBookDarkensUncollectedEggsAndListsTheRaritysMonsters()
    {
        ToMap1();
        // Hatches from egg 0, so only that egg has been collected.
        Game.Do("tap 6 0", "wait 3", "click", "click", "click", "click");
        int got = Data.nowGotMonster;
        Game.Do("button TamagoStatusButton");
        // The collected egg's button is on and shows its count. The uncollected one is off and
        // shows 0.
        Assert.Contains("[button] Canvas/TamagoStatusPanel/tamagoParent/Tamago0 \"x 1\"", Game.Screen());
        Assert.Contains("[button, off] Canvas/TamagoStatusPanel/tamagoParent/Tamago1 \"x 0\"", Game.Screen());
        Game.Do("button Tamago1");
        // The disabled egg button does not open the description.
        Assert.False(Shown("TamagoDescriptionPanel"));
        Game.Do("button Tamago0");
        var desc = Game.Find<TamagoDescriptionPanel>();
        Assert.True(desc.gameObject.activeInHierarchy);
        var images = (Image[])Scenes.Get(desc, "monsterImageList");
        // Rarity 0 has two monsters, so only the first two slots are shown.
        Assert.Equal(new[] { true, true, false, false, false, false }, images.Select(i => i.transform.parent.gameObject.activeSelf));
        Assert.Equal(Color.white, images[got].color);
        // Only 0 or 1 can be the hatched monster here, so 1 − got is the other one.
        Assert.Equal(Color.black, images[1 - got].color);
        Assert.Equal("ふつうのタマゴ", ((Text)Scenes.Get(desc, "tamagoNameText")).text);
    }

    [Fact]
    public void DebugOpenMapAddsExpAndUnlocksMaps()
    {
        Game.ToHub();
        // The debug button raises exp to 1000 and shows the resulting level.
        Game.Do("button OpenMapButton");
        Assert.Equal(1000, Game.Save.heroData.exp);
        int level = Game.Save.heroData.CalcHeroLevel();
        Assert.Equal("マップを解放 現在" + level, Commands.FindObject("OpenMapButton/Text").GetComponent<Text>().text);
        Game.Do("tap 0 -4", "wait 2");
        // At that level, map 3 is open in the floor changer.
        Assert.True(Shown("Map3"));
        Assert.Empty(Game.Errors);
    }
}

// Shop, items, the crystal shop (billing stand-in) and ads.
using System.Linq;
using Model;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Covers the Ikusei shop, the item list, the crystal shop with its purchases, and the ads manager.
/// Each test enters Ikusei through ToIkusei, then drives menus with Game.Do and reads Game.Save,
/// the screen text and the engine log. Buy picks a row by its position in the list currently shown,
/// raises the count and confirms, so its first argument depends on which list is open.
/// UnityPurchasing.NextPurchasePaid decides whether the next purchase is paid. It resets after each
/// use, so every paid purchase sets it just before the button.
/// </summary>
public class ShopTests
{
    /// <summary>
    /// Each test starts with purchases unpaid, so a test only gets crystals where it asks for them.
    /// </summary>
    public ShopTests() { UnityPurchasing.NextPurchasePaid = false; }

    /// <summary>From a fresh install through the first egg into Ikusei, the first tutorial lines clicked away.</summary>
    static string ToIkusei()
    {
        // Returns the data path so a test can reload the stored save later with Game.Use.
        string data = Game.ToIkusei();
        Game.Clicks(6);
        return data;
    }

    static SuccessData Sd => Game.Save.successData;
    /// <summary>
    /// Finds the first held entry with that item number, or null when the item is not held.
    /// </summary>
    static ItemMaster Held(int number) => Sd.HaveItemIDList.FirstOrDefault(i => i.ItemNumber == number);
    /// <summary>
    /// Both an object that is missing and one that is hidden count as not shown.
    /// </summary>
    static bool Shown(string path) { var g = Commands.FindObject(path); return g != null && g.activeInHierarchy; }
    /// <summary>
    /// A button counts as pressable only if it exists, is interactable and is active in the
    /// hierarchy.
    /// </summary>
    static bool Pressable(string path) { var b = Commands.FindObject(path)?.GetComponent<Button>(); return b != null && b.interactable && b.gameObject.activeInHierarchy; }
    /// <summary>
    /// Reads the changer's shopBG image through Scenes.Get, because the field cannot be reached
    /// from outside.
    /// </summary>
    static Color ShopColour => ((Image)Scenes.Get(Game.Find<IkuseiShopColorChanger>(), "shopBG")).color;
    /// <summary>
    /// Counts log lines that contain the text anywhere, so a message can be counted while the rest
    /// of its line varies.
    /// </summary>
    static int LogCount(string line) => Engine.Log.Count(l => l.Contains(line));

    /// <summary>
    /// The count starts at 1, so extra = 2 buys 3. The two clicks close the windows that follow the
    /// purchase.
    /// </summary>
    static void Buy(int shopIndex, int extra = 0)
    {
        Game.Do("button shopContent/ListButton(Clone) " + shopIndex);
        for (int i = 0; i < extra; i++) Game.Do("button CountUpButton");
        Game.Do("button buyButton", "click", "click");
    }

    [Fact]
    public void ShopBuysWithMoneyOrCrystalsSwitchesAndCloses()
    {
        ToIkusei();
        Sd.Money = 1000;
        Game.Do("call ButtonTapManager.MenuButton ショップ");   // the tutorial lets only training be pressed
        string screen = Game.Screen();
        Assert.Contains("\"やくそう\"", screen);
        Assert.Contains("\"特訓の書\"", screen);
        Assert.DoesNotContain("魔光のしずく", screen);
        Assert.DoesNotContain("まよいキノコ", screen);   // in no shop
        Assert.Contains("haveText: 1000G", screen);
        // Nothing is chosen yet, so buyButton is off until a row is selected.
        Assert.False(Pressable("buyButton"));

        // Row 0 costs 100G. Two count-ups make 3, and the price shown is 3 × 100 = 300G.
        Game.Do("button shopContent/ListButton(Clone) 0", "button CountUpButton", "button CountUpButton");
        screen = Game.Screen();
        Assert.Contains("countText: 3個", screen);
        Assert.Contains("priceText: 300G", screen);
        Game.Do("button buyButton", "click");
        Assert.Contains("やくそうを3個購入しました。", Game.Screen());
        Game.Do("click");
        // 1000 − 300 = 700, and all three land in one held entry.
        Assert.Equal(700, Sd.Money);
        Assert.Equal(3, Held(0).Count);
        Assert.Contains("MoneyText: 700G", Game.Screen());

        Buy(4, 1);   // 2 x 500G > 700G
        Assert.Equal(700, Sd.Money);
        Assert.Null(Held(4));

        // the switch button changes the list and the panel's colour
        Assert.Equal((Color)new Color32(54, 113, 59, 255), ShopColour);
        Game.Do("button KirikaeButton");
        screen = Game.Screen();
        Assert.Contains("\"天才の書\"", screen);
        Assert.DoesNotContain("\"やくそう\"", screen);
        Assert.Contains("haveText: 魔光石 x 30", screen);
        Assert.Equal((Color)new Color32(106, 54, 113, 255), ShopColour);
        // Row 2 of the crystal list costs 10 crystals. Two extra makes 3 × 10 = 30, spending all
        // 30 crystals. The item held is number 7, and the Money stays unchanged.
        Buy(2, 2);   // 3 x 10 crystals
        Assert.Equal(0, Game.Save.crystal);
        Assert.Equal(3, Held(7).Count);
        Assert.Equal(700, Sd.Money);
        // With 0 crystals left, row 0 (item 5) is refused with a message, and nothing is added.
        Game.Do("button shopContent/ListButton(Clone) 0", "button buyButton", "click");
        Assert.Contains("魔光石が足りないみたいです", Game.Screen());
        Assert.Null(Held(5));

        // The clicks close the message windows before the close button is pressed.
        Game.Do("click", "click", "button ShopCloseButton");
        Assert.False(Shown("Canvas/IkuseiUIManager/ShopPanal"));
        Assert.True(Pressable("Canvas/IkuseiUIManager/FooterView/Shop"));
        Assert.True(Pressable("Canvas/IkuseiUIManager/FooterView/ButtonTest"));
        Game.Do("button Shop");   // opens again on the normal list, recoloured
        Assert.Contains("\"やくそう\"", Game.Screen());
        Assert.Equal((Color)new Color32(54, 113, 59, 255), ShopColour);
        Assert.Empty(Game.Errors);
    }

    [Fact]
    public void ShopCountStaysWithin1To99AndABoughtItemAlreadyHeldAddsToItsEntry()
    {
        string data = ToIkusei();
        Sd.Money = 100000;
        // Counting down from 1 stays at 1.
        Game.Do("call ButtonTapManager.MenuButton ショップ", "button shopContent/ListButton(Clone) 1", "button CountDownButton");
        Assert.Contains("countText: 1個", Game.Screen());
        // 99 presses from 1 would reach 100, but the count stops at 99.
        for (int i = 0; i < 99; i++) Game.Do("button CountUpButton");
        Assert.Contains("countText: 99個", Game.Screen());
        Game.Do("button shopContent/ListButton(Clone) 0", "button shopContent/ListButton(Clone) 1");   // selecting starts the count again
        Assert.Contains("countText: 1個", Game.Screen());
        Buy(1);
        // One item plus two more gives 3 in one entry. Each costs 300G, so 3 × 300 = 900 is spent.
        Buy(1, 1);
        Assert.Equal(3, Assert.Single(Sd.HaveItemIDList).Count);
        Assert.Equal(100000 - 900, Sd.Money);
        Assert.Contains("所持数: 3", Game.Screen());
        Game.Do("button ShopCloseButton", "button Shop", "button shopContent/ListButton(Clone) 1");
        Assert.Contains("所持数: 3", Game.Screen());   // the table row itself was not counted up
        // Reloads the stored save to show that the count was written, not only kept in memory.
        Game.Use(data);
        Assert.Equal(3, Game.Save.successData.HaveItemIDList.Single(i => i.ItemNumber == 1).Count);   // saved
    }

    [Fact]
    public void ItemsListUseEachKindCountDownAndClose()
    {
        ToIkusei();
        Sd.Money = 10000;
        Game.Do("call ButtonTapManager.MenuButton ショップ");
        // Buys 2 of row 0 and 1 each of rows 1, 3 and 4. These are the four kinds of item the rest
        // of the test uses.
        Buy(0, 1); Buy(1); Buy(3); Buy(4);
        Game.Do("button ShopCloseButton", "button Item");
        var content = (GameObject)Scenes.Get(ItemManager.Instance, "itemContent");
        // Each row reads as name plus count, in the order the items are held.
        var rows = content.transform.Cast<Transform>().Select(t => t.Find("ItemName").GetComponent<Text>().text + t.Find("ItemMoney").GetComponent<Text>().text).ToArray();
        Assert.Equal(new[] { "やくそうx2", "ちからの実x1", "ごきげんクッキーx1", "特訓の書x1" }, rows);
        // useButton stays off until a row is chosen.
        Assert.False(Pressable("useButton"));

        var m = Sd.MonsterData;
        int atk = m.Atk, speed = m.Speed;
        Game.Do("button itemContent/ListButton(Clone) 1");
        Assert.Contains("itemNameText: ちからの実", Game.Screen());
        Game.Do("button useButton");
        // This item adds 10 to attack and takes 5 from speed in a single use.
        Assert.Equal(atk + 10, m.Atk);
        Assert.Equal(speed - 5, m.Speed);
        // Using the last one removes the entry, so every later row moves up by one.
        Assert.Null(Held(1));
        Game.Do("click", "click", "click");
        Assert.Contains("攻撃力が10上がった。", Game.Screen());
        Game.Do("click", "click");
        Assert.Contains("素早さが5下がった。", Game.Screen());
        Game.Clicks(1);

        // Stamina is 10 below the limit. The heal is capped at MaxStamina, and the count drops
        // from 2 to 1.
        Sd.Stamina = Sd.MaxStamina - 10;
        Game.Do("button itemContent/ListButton(Clone) 0", "button useButton");
        Assert.Equal(Sd.MaxStamina, Sd.Stamina);   // heals no more than the limit
        Assert.Equal(1, Held(0).Count);
        Game.Clicks(4);

        Game.Do("button itemContent/ListButton(Clone) 1", "button useButton");   // the cookie, now second
        Assert.Equal(Condition.好調, Sd.Condition);
        Assert.Contains("ConditionText: 好調", Game.Screen());
        Game.Clicks(4);
        // After the cookie entry is gone, row 1 is the training book: a 1.5 multiplier for 3
        // turns.
        Game.Do("button itemContent/ListButton(Clone) 1", "button useButton");
        Assert.Equal(1.5f, Sd.ItemCorrection);
        Assert.Equal(3f, Sd.ItemCorrectionTurn);
        Game.Clicks(4);
        // Only one row 0 item is left, with count 1.
        Assert.Equal(1, Assert.Single(Sd.HaveItemIDList).Count);

        Game.Do("button ItemCloseButton");
        Assert.False(Shown("Canvas/IkuseiUIManager/ItemPanal"));
        Assert.True(Pressable("Canvas/IkuseiUIManager/FooterView/Item"));
        Assert.Empty(Game.Errors);
    }

    [Fact]
    public void TrainingEfficiencyEndsAfterItsTurns()
    {
        ToIkusei();
        Sd.Money = 1000;
        Game.Do("call ButtonTapManager.MenuButton ショップ");
        // Row 4 costs 500G, and one is bought within the 1000G.
        Buy(4);
        Game.Do("button ShopCloseButton", "button Item", "button itemContent/ListButton(Clone) 0", "button useButton");
        Game.Clicks(6);
        Game.Do("button ItemCloseButton");
        int trainings = 0;
        string said = "";
        // Trains until the multiplier is back at 1. The cap of 8 ends the test if it never resets.
        while (Sd.ItemCorrection != 1f && trainings < 8)
        {
            // Refills stamina, so that each training can start.
            Sd.Stamina = Sd.MaxStamina;
            Game.Do("call ButtonTapManager.MenuButton トレーニング", "call ButtonTapManager.TrainingSelect ランニング",
                "call ButtonTapManager.TrainingStart", "wait 3");
            // Keeps the text of the latest training, which holds the message from the training
            // that ended the effect.
            said = string.Join("|", IkuseiDataManager.Instance.TrainingResultText);
            Game.Clicks(24);
            trainings++;
        }
        Assert.Contains("育生効率が元に戻った", said);
        Assert.Equal(3, trainings);   // its 3 days
        Assert.Equal(0f, Sd.ItemCorrectionTurn);
        Assert.Empty(Game.Errors);
    }

    [Fact]
    public void CrystalShopFromIkuseiStaysUnpaidCreditsOnlyAPaidPurchaseRestoresAndCloses()
    {
        ToIkusei();
        Game.Do("button CrystalShopButton", "wait 0.5");
        // 30 is the fresh save's crystal count.
        Assert.Contains("crystalAmountText: x 30", Game.Screen());
        Assert.True(Shown("koukokuBuyButton"));
        Assert.False(Shown("reStoreButton"));

        // Both purchases stay unpaid, so each logs a not-paid line and nothing is credited.
        Game.Do("button CrystalButton0", "wait 0.5", "button koukokuBuyButton", "wait 0.5");
        Assert.Equal(1, LogCount("[IAP] Purchase crystal_10: not paid"));
        Assert.Equal(1, LogCount("[IAP] Purchase ads_remove: not paid"));
        Assert.Equal(30, Game.Save.crystal);
        Assert.Equal(0, Game.Save.adsRemoveBoolInt);
        Assert.True(Shown("koukokuBuyButton"));

        UnityPurchasing.NextPurchasePaid = true;
        // A paid row 3 adds 300 crystals: 30 to 330.
        Game.Do("button CrystalButton3", "wait 0.5");
        Assert.Equal(330, Game.Save.crystal);
        Game.Do("button CrystalButton1", "wait 0.5");   // the next one is unpaid again
        Assert.Equal(330, Game.Save.crystal);
        UnityPurchasing.NextPurchasePaid = true;
        Game.Do("button koukokuBuyButton", "wait 0.5");
        // The paid ad removal sets only adsRemoveBoolInt and gives no crystals.
        Assert.Equal(1, Game.Save.adsRemoveBoolInt);
        Assert.Equal(330, Game.Save.crystal);

        // Calls the restore handler directly. It sets restoreBoolInt and hides the restore button.
        Game.Do("call KakinShop.PressReStoreButton", "wait 0.5");
        Assert.Equal(1, Game.Save.restoreBoolInt);
        Assert.False(Shown("reStoreButton"));

        // Ikusei's own crystal text still shows 30 while the shop is open. It changes only through
        // the callback run on closing.
        Assert.Contains("CrystalText: x 30", Game.Screen());
        Game.Do("button closeButton");   // the caller's callback shows the new count
        Assert.Contains("CrystalText: x 330", Game.Screen());
        // Closing destroys the shop panel instead of hiding it.
        Assert.Null(Game.Find<KakinShop>());
        Game.Do("button CrystalShopButton");
        Assert.False(Shown("koukokuBuyButton"));   // ad removal already bought
        Assert.Empty(Game.Errors);
    }

    [Fact]
    public void CrystalShopOpensFromTheEggBookAndTheStepPanelInAMap()
    {
        TamagoTests.ToMap1();
        // Opens the shop from the egg book's panel. The closing steps then check that nothing is
        // left behind.
        Game.Do("button TamagoStatusButton", "button TamagoStatusPanel/ShopButton");   // the egg book
        Assert.Contains("crystalAmountText: x 30", Game.Screen());
        Game.Do("button KakinShopPanel(Clone)/closeButton", "button TamagoStatusPanel/CloseButton");
        Assert.Null(Game.Find<KakinShop>());

        // Takes the panel reference before running out of steps, because its text is checked after
        // the shop closes.
        var limit = TamagoCanvas.s_TamagoCanvas.tamagoLimitSelectPanel;
        TamagoTests.RunOutOfSteps();
        Game.Do("button TamagoLimitSelectPanel/ShopButton");
        UnityPurchasing.NextPurchasePaid = true;
        // A paid row 1 adds 50 crystals: 30 to 80.
        Game.Do("button CrystalButton1", "wait 0.5", "button KakinShopPanel(Clone)/closeButton");
        Assert.Equal(80, Game.Save.crystal);
        Assert.Equal("x 80", ((Text)Scenes.Get(limit, "crystalAmountText")).text);   // the step panel's callback
        Assert.Empty(Game.Errors);
    }

    [Fact]
    public void AdsAskForAnInterstitialOnceAndKeepOneManager()
    {
        ToIkusei();
        // One initialisation and one interstitial request after the whole way from Title to
        // Ikusei.
        Assert.Equal(1, LogCount("[Ads] MobileAds.Initialize"));
        Assert.Equal(1, LogCount("[Ads] Interstitial load requested"));
        Game.Load("Title");   // the Title's own manager removes itself
        Game.Do("wait 0.2");
        Assert.Single(UnityEngine.Object.FindObjectsOfType<AdmobManager>());
        // The extra manager removed itself, so no second request was made.
        Assert.Equal(1, LogCount("[Ads] Interstitial load requested"));
        Assert.Empty(Game.Errors);
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(1, 0)]
    public void AfterABattleTheInterstitialIsCheckedUnlessAdRemovalWasBought(int adsRemoved, int checks)
    {
        ToIkusei();
        Game.Save.adsRemoveBoolInt = adsRemoved;
        // an event battle as EventManager starts one, against the weakest enemy
        Sd.IsEventBattle = false;
        // A copy of the raised monster is the player's side, and the first enemy master is the
        // opponent.
        BattleData.Instance.monsterList = new System.Collections.Generic.List<MonsterData> { Sd.MonsterData.Clone() };
        BattleData.Instance.monsterList[0].IsMyMonster = true;
        BattleData.Instance.monsterList.Add(new MonsterData(CSVLoader.Instance.GetEnamyMasters()[0]));
        Game.Load("Battle");
        // Up to 120 rounds of click and one second, until the battle hands back to Ikusei.
        for (int i = 0; i < 120 && Game.SceneName == "Battle"; i++) Game.Do("click", "wait 1");
        Assert.Equal("Ikusei", Game.SceneName);
        // The interstitial is never loaded here, so each check logs "not loaded" and nothing is
        // shown.
        Assert.Equal(checks, LogCount("[Ads] Interstitial not loaded"));
        Assert.Equal(0, LogCount("[Ads] Interstitial shown"));
        Assert.Empty(Game.Errors);
    }
}

// The host's scene table, raising: NewAreaSelect and Ikusei.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Area selection: one collider object per area name, collected into the manager's area list,
    /// with the next button starting locked and a back button labelled 戻る.
    /// </summary>
    static void NewAreaSelect()
    {
        Camera();
        var canvas = Canvas();
        var m = Add<AreaSlectManager>(Obj("AreaSlectManager", canvas));
        Field(m, "tournamentPanel").SetActive(false);
        Field(m, "text");
        var next = Field(m, "nextButton").GetComponent<Button>();
        next.interactable = false;
        next.onClick.AddListener(m.NextTap);
        var back = Add<BackButton>(Obj("BackButton", canvas, typeof(Button)));
        back.GetComponent<Button>().onClick.AddListener(back.Tap);
        Add<Text>(Obj("Text", back.gameObject)).text = "戻る";
        string[] areas = { "闘技場", "城下町", "港町", "池", "山", "森" };
        for (int i = 0; i < areas.Length; i++)
        {
            // With six names, x = -10 + 4i gives -10, -6, -2, 2, 6, 10, one area every 4 units
            // along y 0.
            var a = Obj(areas[i], null, new Vector2(-10 + 4 * i, 0));
            Collider(a, 3, 3, false);
            // Areas are appended in the order of the names array, so their positions in the list
            // follow that order.
            m.area.Add(a);
        }
    }

    /// <summary>
    /// Raising scene: builds the UI manager and its views, hides the panels, then wires the menu
    /// and panel buttons to the ButtonTapManager that shares the root with IkuseiManager, before
    /// handing the ranked-battle and monster-box parts to the two helpers below.
    /// </summary>
    static void Ikusei()
    {
        Camera();
        KakinManagerIfMissing();
        var canvas = Canvas();
        // IkuseiManager and ButtonTapManager share this root; the ButtonTapManager taken from it
        // further down receives most of the scene's button listeners.
        var root = Obj("IkuseiManager", null, typeof(IkuseiManager), typeof(ButtonTapManager));

        var ui = Add<IkuseiUIManager>(Obj("IkuseiUIManager", canvas));
        ui.LoadCanvas = Prefabs.Get("LoadCanvas");
        ui.FadeCanvas = Prefabs.Get("FadeCanvas");
        ui.RankImage = Sprites("Rank/", 6);
        ui.ItemPrefab = Prefabs.Get("ListButton");
        ui.TournamentPrefab = Prefabs.Get("ListButton");
        ui.TrainingPrefab = Prefabs.Get("ListButton");
        ui.PopTextPrefab = Prefabs.Get("PopText");
        ui.NormalColor = Color.white;
        ui.SelectColor = Color.yellow;

        // the monster: the Animator sits on the root and ends a training clip with IkuseiMonster.AnimationEnd
        var monster = Obj("Monster", null, typeof(Animator), typeof(IkuseiMonster));
        ui.MonsterGameObj = Obj("MonsterImage", monster, typeof(SpriteRenderer));
        var anim = monster.GetComponent<Animator>();
        foreach (var t in Model.Structs.trainingStructs)
        {
            // Each training gets a normal clip and an Error clip of 1.5 s, both ending in
            // AnimationEnd; an animationName of X yields monster@X and monster@XError.
            anim.SetClip("monster@" + t.animationName, 1.5f, "AnimationEnd");
            anim.SetClip("monster@" + t.animationName + "Error", 1.5f, "AnimationEnd");
        }
        anim.SetClip("monster@wait", 1f);

        var hp = Obj("Hpver", canvas, typeof(Slider), typeof(VerControl));
        // HpVer is the stamina bar that IkuseiUiUpdate later sets from MaxStamina and Stamina.
        ui.HpVer = hp.GetComponent<Slider>();

        // views: arrays a scene file fills
        // the panels start hidden; the code opens them
        foreach (var view in new[] { "TrainingPanelView", "MonsterBoxView", "TaisenPanelView", "WazaPanelView", "SkillPanelView", "PlayerStatusView" })
            Field(ui, view).SetActive(false);
        var box = Field(ui, "MonsterBoxView").GetComponent<MonsterBoxView>();
        // Asking for monsterPanelBG with the StatusPanelView type lets the component be read
        // straight back; MonsterBox reads the same component again from that object.
        var statusView = Field(box, "monsterPanelBG", typeof(StatusPanelView)).GetComponent<StatusPanelView>();
        // MonsterBox later hides the entry at StatusIndex.Type.EXP, so that index has to fall
        // inside these eight.
        Fill(statusView, "monsterStatusText", 8);   // StatusIndex.Type order
        // The four parts of the box (list, detail, delete confirmation and box purchase) start
        // hidden.
        foreach (var panel in new[] { "monstersPanelBG", "monsterPanelBG", "deletePanel", "buyBoxPanel" }) Field(box, panel).SetActive(false);
        // Four status sets, each filled with seven bars and seven status entries; the items Fill
        // returns are what the loop walks.
        foreach (var set in Fill(Field(ui, "TaisenPanelView").GetComponent<TaisenPanelView>(), "monsterStatusSets", 4))
        {
            Fill(set.GetComponent<MonsterStatusSet>(), "barList", 7);
            Fill(set.GetComponent<MonsterStatusSet>(), "statusList", 7);
        }
        var day = Field(ui, "DayOfTheWeek", typeof(Text), typeof(Animator));
        day.GetComponent<Animator>().SetClip("DayOfTheWeek@Change", 0.5f, "ChangeText");

        // the tutorial's menu buttons (tag "menuButton", names the tutorial enables one by one)
        var footer = Field(ui, "FooterView").GetComponent<FooterView>();
        var tap = root.GetComponent<ButtonTapManager>();
        Btn(canvas, "MonsterButton", "", tap.MonsterTap);   // over the monster
        // Each row pairs a FooterView field with the object name it is renamed to and the
        // ButtonType it sends; the training button becomes ButtonTest.
        var menu = new (string field, string name, ButtonType type)[]
        {
            ("trainingButton", "ButtonTest", ButtonType.トレーニング), ("restButton", "Rest", ButtonType.休養),
            ("goOutButton", "GoOut", ButtonType.外出), ("itemButton", "Item", ButtonType.アイテム), ("shopButton", "Shop", ButtonType.ショップ),
        };
        foreach (var m in menu)
        {
            var b = Field(footer, m.field);
            b.name = m.name;
            b.tag = "menuButton";
            // The enum value is turned into an int and kept in a loop-local, so each listener
            // sends its own row's value; in the ButtonType order, restButton sends 4 and
            // shopButton 1.
            int type = (int)m.type;
            b.GetComponent<Button>().onClick.AddListener(() => tap.MenuButton(type));
        }

        // the training panel's start and close buttons
        var training = Field(ui, "TrainingPanelView").GetComponent<TrainingPanelView>();
        Field(training, "startButton").GetComponent<Button>().onClick.AddListener(tap.TrainingStart);
        // The start button is an existing TrainingPanelView field, while the close button is a new
        // object under the panel.
        Obj("TrainingCloseButton", training.gameObject, typeof(Button)).GetComponent<Button>().onClick.AddListener(tap.TrainingClose);

        // These six panels also start hidden; DispReset in IkuseiUIManager hides the item, shop,
        // status and training sub panels again when called.
        foreach (var p in new[] { "ItemPanal", "ShopPanal", "StatusPanal", "StatusEndPanal", "TournamentPanal", "TrainingSubPanal" })
            Field(ui, p).SetActive(false);
        // 大会 is the fourth ButtonType, so this button sends 3; it is outside the footer table, so
        // it is neither renamed nor tagged menuButton.
        Btn(canvas, "TournamentButton", "大会", () => tap.MenuButton((int)ButtonType.大会));
        Btn(canvas, "CrystalShopButton", "魔光石ショップ", tap.CrystalShopOpen);
        // debug
        Btn(canvas, "DebugButton", "モンスター生成", tap.DebugButton);
        Btn(canvas, "DebugModeButton", "デバッグモード", tap.DebugModeTap);
        Btn(canvas, "TitleBackButton", "タイトルへ", tap.TitleBackButton);

        // the list managers stay active (their Awake sets Instance); their UI sits in the panels they fill
        var tournament = Field(ui, "TournamentPanal");
        // These four join the tournament panel the same way Under moves fields, with their local
        // transform values kept.
        foreach (var f in new[] { "JoinButton", "TournamentDescriptionText", "TournamentMoneyText", "TournamentContent" })
            Field(ui, f).transform.SetParent(tournament.transform, false);
        ui.JoinButton.onClick.AddListener(tap.SankaTap);   // the entrants; the taisen panel's button then joins
        var shop = Add<ShopManager>(Obj("ShopManager", canvas));
        var item = Add<ItemManager>(Obj("ItemManager", canvas));
        // Both lists name itemNameText and descriptionText, but on different owners, so the shop
        // panel and the item panel each get their own.
        Under(Field(ui, "ShopPanal"), shop, "shopContent", "itemNameText", "descriptionText", "countText", "priceText", "haveText", "shopNameText", "buyButton");
        Under(Field(ui, "ItemPanal"), item, "itemContent", "itemNameText", "descriptionText", "useButton");
        // the panels' buttons; the shop's switch button changes the list and recolours the panel
        var colour = Add<IkuseiShopColorChanger>(Field(ui, "ShopPanal"));
        Field(colour, "shopBG", typeof(Image));
        var kirikae = Obj("KirikaeButton", Field(ui, "ShopPanal"), typeof(Button)).GetComponent<Button>();
        kirikae.onClick.AddListener(tap.ForcusSwitching);
        // One tap on the switch button runs both listeners: the focus switch first, then the
        // recolour, in the order they were added.
        kirikae.onClick.AddListener(colour.PressKirikae);
        Field(shop, "buyButton").GetComponent<Button>().onClick.AddListener(tap.BuyClick);
        Obj("ShopCloseButton", Field(ui, "ShopPanal"), typeof(Button)).GetComponent<Button>().onClick.AddListener(tap.ShopClose);
        Btn(Field(ui, "ShopPanal"), "CountUpButton", "+", () => tap.ItemCountUP(1));
        Btn(Field(ui, "ShopPanal"), "CountDownButton", "-", () => tap.ItemCountUP(-1));
        Field(item, "useButton").GetComponent<Button>().onClick.AddListener(tap.ItemUse);
        Obj("ItemCloseButton", Field(ui, "ItemPanal"), typeof(Button)).GetComponent<Button>().onClick.AddListener(tap.ItemClose);
        Obj("SkillListManager", canvas, typeof(SkillListManager));
        // The two helpers run last and fetch TaisenPanelView and MonsterBoxView again, after those
        // views have been hidden above.
        RankedBattle(canvas, ui, tap);
        MonsterBox(ui, tap);
    }

    /// <summary>Ikusei's ranked-battle part: the 対戦 panel wiring (the box status panel's taisenButton opens it), the
    /// ranking panel (one entry per ranked player the server lists, 100) and TestManager's send buttons.</summary>
    static void RankedBattle(GameObject canvas, IkuseiUIManager ui, ButtonTapManager tap)
    {
        var taisen = Field(ui, "TaisenPanelView").GetComponent<TaisenPanelView>();
        Field(taisen, "closeButton").GetComponent<Button>().onClick.AddListener(tap.TaisenCloseTap);
        var buyPanel = Field(taisen, "buyPanel");
        // buyButton and haveCrystalText are moved into the ticket buy panel before it is hidden,
        // so they appear only with it.
        Under(buyPanel, taisen, "buyButton", "haveCrystalText");
        Field(taisen, "buyButton").GetComponent<Button>().onClick.AddListener(tap.BuyTicket);
        Obj("ticketCloseButton", buyPanel, typeof(Button)).GetComponent<Button>().onClick.AddListener(tap.TicketPanelClose);
        buyPanel.SetActive(false);

        var ranking = Add<RankingPanel>(Obj("RankingPanel", canvas));
        var content = Field(ranking, "contentParent");
        // All hundred entries, RankingContent0 to RankingContent99, are created up front under the
        // content parent.
        for (int i = 0; i < 100; i++) Obj("RankingContent" + i, content, typeof(Image), typeof(RankingContent));
        Obj("rankingCloseButton", ranking.gameObject, typeof(Button)).GetComponent<Button>().onClick.AddListener(ranking.SelfClose);
        ranking.gameObject.SetActive(false);
        // The ranking panel is hidden, but its opening button sits on the canvas and stays
        // visible, calling Init.
        Obj("RankingButton", canvas, typeof(Button)).GetComponent<Button>().onClick.AddListener(ranking.Init);

        var test = Add<TestManager>(Obj("TestManager", canvas));
        Obj("NewButton", test.gameObject, typeof(Button)).GetComponent<Button>().onClick.AddListener(test.PressNewButton);
        Obj("PushButton", test.gameObject, typeof(Button)).GetComponent<Button>().onClick.AddListener(test.PressPushButton);
    }

    /// <summary>Ikusei's monster box, moves, skills and player status: each panel's parts under it and its buttons wired.
    /// The status panel's closing button is its StatusPanelView.button (End relabels it 終了 and adds IkuseiEndClick).</summary>
    static void MonsterBox(IkuseiUIManager ui, ButtonTapManager tap)
    {
        var contents = Field(ui, "ContentsView").GetComponent<ContentsView>();
        Field(contents, "playerStatusButton").GetComponent<Button>().onClick.AddListener(tap.PlayerStatusButton);
        Field(contents, "listButton").GetComponent<Button>().onClick.AddListener(tap.IkuseizumiListTap);
        Field(contents, "monsterStatusButton").GetComponent<Button>().onClick.AddListener(tap.MyMonsterStatus);

        var box = Field(ui, "MonsterBoxView").GetComponent<MonsterBoxView>();
        var list = Field(box, "monstersPanelBG");
        Under(list, box, "scrollRect", "monstersPanelCloseButton");
        Field(box, "monstersPanelCloseButton").GetComponent<Button>().onClick.AddListener(tap.IkuseizumiListClose);
        var add = Obj("addMonsterBoxButton", list, typeof(Button));
        // The add button's label is an existing text field moved under the newly created button.
        Field(box, "addMonsterBoxButtonText").transform.SetParent(add.transform, false);
        add.GetComponent<Button>().onClick.AddListener(tap.MonsterBoxExtensionButton);

        var detail = Field(box, "monsterPanelBG");
        var status = detail.GetComponent<StatusPanelView>();
        Under(detail, box, "monsterStatusCloseButton");
        var close = Field(box, "monsterStatusCloseButton");
        close.GetComponent<Button>().onClick.AddListener(tap.MonsterStatusClose);
        Obj("Text", close, typeof(Text)).GetComponent<Text>().text = "閉じる";
        Set(status, "button", close);
        // The detail panel hides its EXP line and its EXP image.
        status.MonsterStatusText[(int)StatusIndex.Type.EXP].gameObject.SetActive(false);
        Field(status, "expImage").SetActive(false);
        Field(status, "taisenButton", typeof(Button)).GetComponent<Button>().onClick.AddListener(tap.TaisenTap);
        Obj("deleteButton", detail, typeof(Button)).GetComponent<Button>().onClick.AddListener(tap.MonsterDeleteButton);
        Obj("wazaButton", detail, typeof(Button)).GetComponent<Button>().onClick.AddListener(tap.WazaButtonTap);
        Obj("skillButton", detail, typeof(Button)).GetComponent<Button>().onClick.AddListener(tap.SkillButtonTap);

        var delete = Field(box, "deletePanel");
        Obj("deleteYesButton", delete, typeof(Button)).GetComponent<Button>().onClick.AddListener(tap.MonsterDeleteConfirm);
        Obj("deleteNoButton", delete, typeof(Button)).GetComponent<Button>().onClick.AddListener(tap.MonsterDeleteCancel);

        var buy = Field(box, "buyBoxPanel");
        Under(buy, box, "haveCrystal", "extentionBuyButton");
        Field(box, "extentionBuyButton").GetComponent<Button>().onClick.AddListener(tap.MonsterBoxExtensionConfirm);
        Obj("buyBoxCloseButton", buy, typeof(Button)).GetComponent<Button>().onClick.AddListener(tap.MonsterBoxExtensionCloseButton);

        var waza = Field(ui, "WazaPanelView").GetComponent<WazaPanelView>();
        Field(waza, "destroyButton").GetComponent<Button>().interactable = false;   // WazaSelect enables it
        Field(waza, "destroyButton").GetComponent<Button>().onClick.AddListener(tap.WazaDestroy);
        Obj("wazaCloseButton", waza.gameObject, typeof(Button)).GetComponent<Button>().onClick.AddListener(tap.WazaListClose);
        Obj("skillCloseButton", Field(ui, "SkillPanelView"), typeof(Button)).GetComponent<Button>().onClick.AddListener(tap.SkillListClose);
        Obj("playerStatusCloseButton", Field(ui, "PlayerStatusView"), typeof(Button)).GetComponent<Button>().onClick.AddListener(tap.PlayerStatusClose);
    }

    /// <summary>
    /// Moves each named field's object under panel in argument order; SetParent with false keeps
    /// local position, rotation and scale, and each moved child becomes the panel's last child, so
    /// sibling order follows the argument list.
    /// </summary>
    static void Under(GameObject panel, Component owner, params string[] fields)
    {
        foreach (var f in fields) Field(owner, f).transform.SetParent(panel.transform, false);
    }
}

// The host's scene table, egg hunt: Tamago and the maps.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Hub of the egg hunt: the tamago canvas (kept while hunting), the hero and the map chooser.</summary>
    static void Tamago()
    {
        Camera();
        KakinManagerIfMissing();
        // The hub builds its own canvas named Canvas with TamagoCanvas on it, while each map
        // scene's own canvas is MapCanvas.
        var canvas = Obj("Canvas", null, typeof(TamagoCanvas));
        var tc = canvas.GetComponent<TamagoCanvas>();
        tc.loadCanvas = Prefabs.Get("LoadCanvas");
        tc.fade = Prefabs.Get("FadeCanvas");

        var select = Add<SelectMapPanel>(Obj("SelectMapPanel", canvas));
        tc.selectMapPanel = select;
        select.kakuninPanel = Obj("KakuninPanel", select.gameObject);
        select.kakuninNameText = Add<Text>(Obj("KakuninName", select.kakuninPanel));
        Obj("YesButton", select.kakuninPanel, typeof(Button)).GetComponent<Button>().onClick.AddListener(select.PressKakuninYesButton);
        Obj("NoButton", select.kakuninPanel, typeof(Button)).GetComponent<Button>().onClick.AddListener(select.PressKakuninNoNutton);
        var contents = new SelectMapComtent[MapNames.Length];
        for (int i = 0; i < MapNames.Length; i++)
        {
            // Map numbers are 1-based: i = 0 makes Map1 with mapNumber 1, which matches
            // TamagoMap(n) reading MapNames[n - 1].
            var c = Obj("Map" + (i + 1), select.gameObject, typeof(Button), typeof(SelectMapComtent)).GetComponent<SelectMapComtent>();
            c.mapNumber = i + 1;
            c.GetComponent<Button>().onClick.AddListener(c.PressButton);
            c.mapNameText = Add<Text>(Obj("Text", c.gameObject));
            c.mapNameText.text = MapNames[i];
            contents[i] = c;
        }
        // The contents array is handed over only after every button is built, in MapNames order.
        select.selectMapContentList = contents;
        Obj("CloseButton", select.gameObject, typeof(Button)).GetComponent<Button>().onClick.AddListener(select.CloseSelectMapPanel);
        Set(select, "levelLimitList", MapLevels);
        select.kakuninPanel.SetActive(false);
        select.gameObject.SetActive(false);

        var limit = Add<TamagoLimitPanel>(Obj("TamagoLimitPanel", canvas));
        tc.tamagoLimitPanel = limit;
        limit.limitText = Add<Text>(Obj("LimitText", limit.gameObject));
        limit.gameObject.SetActive(false);

        var limitSelect = Add<TamagoLimitSelectPanel>(Obj("TamagoLimitSelectPanel", canvas));
        tc.tamagoLimitSelectPanel = limitSelect;
        // Amounts and crystal prices are parallel lists: index 0 adds 100 for 10 crystals, index 1
        // adds 300 for 25, index 2 adds 1000 for 70.
        Set(limitSelect, "addAmountList", new[] { 100, 300, 1000 });
        Set(limitSelect, "needCrystalList", new[] { 10, 25, 70 });
        Field(limitSelect, "crystalAmountText");
        for (int i = 0; i < 3; i++)
        {
            // A for-loop variable is shared by every iteration, so without this copy each listener
            // would see i after the loop ends, 3; num keeps 0, 1 or 2.
            int num = i;
            var add = Obj("AddLimit" + i, limitSelect.gameObject, typeof(Button));
            add.GetComponent<Button>().onClick.AddListener(() => limitSelect.AddLimit(num));
            // The labels rebuild the same amounts and prices inline, so they must change together
            // with the two lists above; button 1 reads 300歩 (魔光石 25).
            Add<Text>(Obj("Text", add)).text = new[] { 100, 300, 1000 }[i] + "歩 (魔光石 " + new[] { 10, 25, 70 }[i] + ")";
        }
        Obj("ShopButton", limitSelect.gameObject, typeof(Button)).GetComponent<Button>().onClick.AddListener(limitSelect.OpenKakinShop);
        Obj("CloseButton", limitSelect.gameObject, typeof(Button)).GetComponent<Button>().onClick.AddListener(limitSelect.SelfClose);
        limitSelect.gameObject.SetActive(false);

        var status = Add<TamagoStatusPanel>(Obj("TamagoStatusPanel", canvas));
        tc.tamagoStatusPanel = status;
        status.tamagoNameList = new[] { "ふつうのタマゴ", "めずらしいタマゴ", "きちょうなタマゴ", "まぼろしのタマゴ", "でんせつのタマゴ" };
        var parent = Field(status, "tamagoParent");
        // One TamagoStatus button per name, Tamago0 to Tamago4, matching the five egg rarities 0
        // to 4 that each map places.
        for (int i = 0; i < status.tamagoNameList.Length; i++)
        {
            var ts = Obj("Tamago" + i, parent, typeof(Button), typeof(TamagoStatus)).GetComponent<TamagoStatus>();
            // Each TamagoStatus gets its own Button as myButton.
            Set(ts, "myButton", ts.GetComponent<Button>());
            ts.GetComponent<Button>().onClick.AddListener(ts.PressButton);
        }
        var desc = Obj("TamagoDescriptionPanel", status.gameObject, typeof(TamagoDescriptionPanel));
        status.tamagoDescriptionPanel = desc.GetComponent<TamagoDescriptionPanel>();
        var slots = new Image[6];   // each monster image sits in a slot frame the panel toggles
        // The inner call makes the slot frame Slot0 to Slot5, the outer one an Image child inside
        // it, and only that child Image goes into the array.
        for (int i = 0; i < slots.Length; i++) slots[i] = Add<Image>(Obj("Image", Obj("Slot" + i, desc)));
        Set(status.tamagoDescriptionPanel, "monsterImageList", slots);
        Obj("CloseButton", desc, typeof(Button)).GetComponent<Button>().onClick.AddListener(status.tamagoDescriptionPanel.SelfClose);
        desc.SetActive(false);
        Obj("ShopButton", status.gameObject, typeof(Button)).GetComponent<Button>().onClick.AddListener(status.PressShopButton);
        Obj("CloseButton", status.gameObject, typeof(Button)).GetComponent<Button>().onClick.AddListener(status.CloseTamagoStatusPanel);
        status.gameObject.SetActive(false);
        // The status panel is hidden, but its opening button sits on the canvas and calls Init.
        Obj("TamagoStatusButton", canvas, typeof(Button)).GetComponent<Button>().onClick.AddListener(status.Init);

        var end = Add<TamagoEndPanel>(Obj("TamagoEndPanel", canvas));
        tc.tamagoEndPanel = end;
        Field(end, "fukaButton", typeof(Button)).GetComponent<Button>().onClick.AddListener(end.PressFukaButton);
        Field(end, "closeButton").GetComponent<Button>().onClick.AddListener(end.CloseEndPanel);
        Field(end, "nameInputField");
        end.gameObject.SetActive(false);

        // Hero's own Awake removes this copy when a hero from an earlier visit is still kept, so
        // returning to the hub leaves a single hero.
        Hero(new Vector2(0, 0));
        Obj("StartPoint", null, new Vector2(0, 0), typeof(StartPoint));
        Obj("MoveFloor", null, new Vector2(0, -4), typeof(MoveFloor));
        // GameObject.Find looks the floor up by name among active objects, so the name must stay
        // unique in the scene.
        Collider(GameObject.Find("MoveFloor"), 2, 1, false);

        var debug = Add<TamagoSceneDebug>(Obj("TamagoSceneDebug", null));
        var openMap = Obj("OpenMapButton", debug.gameObject, typeof(Button));
        openMap.GetComponent<Button>().onClick.AddListener(debug.PressOpenMap);
        // The open-map button's Text child is handed to the debug component as openMapButtonText.
        Set(debug, "openMapButtonText", Add<Text>(Obj("Text", openMap)));
        Obj("DataResetButton", debug.gameObject, typeof(Button)).GetComponent<Button>().onClick.AddListener(debug.PressDataReset);
    }

    /// <summary>The hero: kept across the hunt's maps by its own code (tag "Hero", TouchPoint moves it).</summary>
    static void Hero(Vector2 pos)
    {
        // Hero reads TouchPoint from this same object, so both components are put on it.
        var hero = Obj("Hero", null, pos, typeof(Rigidbody2D), typeof(Hero), typeof(TouchPoint));
        hero.tag = "Hero";
        Collider(hero, 0.8f, 0.8f, false);
        Obj("HeroImage", hero, typeof(SpriteRenderer));
        var tp = hero.GetComponent<TouchPoint>();
        // CameraPoint is a child of the hero, so it moves with it.
        tp.cameraPoint = Obj("CameraPoint", hero).transform;
        tp.nextPointPrefab = Prefabs.Get("NextPoint");
        var anim = Add<Animator>(hero);
        anim.SetDefault("Walk", 0.2f, "Changer");
    }

    /// <summary>A hunting map: start point, eggs of each rarity, pick-ups, NPCs and floors, laid out on a grid.</summary>
    static void TamagoMap(int n)
    {
        // Builds map n, 1-based: the saved number, name, eggs, pick-ups, NPCs, sign and floors,
        // and, except on the last map, a ChangeFloor named for n + 1.
        Camera();
        KakinManagerIfMissing();
        Obj("StartPoint", null, new Vector2(0, 0), typeof(StartPoint));
        Set(GameObject.Find("StartPoint").GetComponent<StartPoint>(), "bgmNumber", 2);
        var canvas = Obj("MapCanvas", null);   // Fade and dialogue go to the kept "Canvas"
        Obj("FirstPlayWindow", canvas, typeof(FirstPlayWindow));
        Set(GameObject.Find("FirstPlayWindow").GetComponent<FirstPlayWindow>(), "saveNumber", n);
        // Math.Min clamps only the upper end: with three names, n = 5 reads index 2, the last
        // name.
        Set(GameObject.Find("FirstPlayWindow").GetComponent<FirstPlayWindow>(), "firstMessage",
            new[] { "ここがタマゴの眠る" + MapNames[Math.Min(n, MapNames.Length) - 1] + "です。", "画面をタップした場所へ歩きます。タマゴを探しましょう！" });

        for (int r = 0; r < 5; r++)
        {
            // Five eggs of rarity 0 to 4 along y 0 at x = 6, 10, 14, 18, 22.
            var egg = Obj("Tamago" + r, null, new Vector2(6 + 4 * r, 0), typeof(TamagoObject));
            Collider(egg, 1, 1, true);
            Set(egg.GetComponent<TamagoObject>(), "rarity", r);
            Set(egg.GetComponent<TamagoObject>(), "assistantSerifuList", new[] { "タマゴを見つけました！", "さっそく孵してみましょう！" });
        }
        // Each pick-up gets a 1×1 collider passing true, its amount and appearRate 100; here 100
        // gold, 300 event gold, 5 crystals and 1 ticket.
        Pickup<GoldObject>("Gold", new Vector2(0, 4), 100);
        Pickup<EventGoldObject>("EventGold", new Vector2(3, 4), 300);
        Pickup<CrystalObject>("Crystal", new Vector2(-3, 4), 5);
        Pickup<PvpTicketObject>("PvpTicket", new Vector2(-6, 4), 1);
        var item = Obj("Item", null, new Vector2(6, 4), typeof(SpriteRenderer), typeof(ItemObject));
        Collider(item, 1, 1, true);
        Set(item.GetComponent<ItemObject>(), "itemNumber", 0);
        // The item component is given the SpriteRenderer on its own object.
        Set(item.GetComponent<ItemObject>(), "sp", item.GetComponent<SpriteRenderer>());

        var npc = Obj("NPC", null, new Vector2(0, -4), typeof(Rigidbody2D), typeof(NPC));
        Collider(npc, 1, 1, false);
        Obj("NPCImage", npc, typeof(SpriteRenderer));
        var np = npc.GetComponent<NPC>();
        // disappearRank 99 is shared with the event NPC and the rank-gated gold.
        np.npcName = "村人"; np.npcImageName = "villager"; np.disappearRank = 99;
        np.normalTalkList = new[] { "この先にタマゴがあるらしいよ。" };
        Add<Animator>(npc).SetDefault("Walk", 0.3f, "Changer");

        // Unlike NPC and EventNPC, the fixed NPC gets no Rigidbody2D, and its four sprites come
        // from NPC/kotei_.
        var kotei = Obj("KoteiNPC", null, new Vector2(3, -4), typeof(KoteiNPC));
        Collider(kotei, 1, 1, false);
        kotei.GetComponent<KoteiNPC>().sp = Add<SpriteRenderer>(Obj("NPCImage", kotei));
        kotei.GetComponent<KoteiNPC>().charaImageList = Sprites("NPC/kotei_", 4);
        Add<Animator>(kotei).SetDefault("Idle", 0.3f, "Changer");

        var ev = Obj("EventNPC", null, new Vector2(-3, -4), typeof(Rigidbody2D), typeof(EventNPC));
        Collider(ev, 1, 1, false);
        Obj("NPCImage", ev, typeof(SpriteRenderer));
        var en = ev.GetComponent<EventNPC>();
        en.npcName = "旅人"; en.npcImageName = "traveler"; en.disappearRank = 99;
        en.normalTalkList = new[] { "面白い場所を知ってるよ。行ってみる？" };
        en.eventIDList = new[] { 200 };
        // The event NPC holds event 200 and appearRate 100.
        Set(en, "appearRate", 100f);
        Add<Animator>(ev).SetDefault("Walk", 0.3f, "Changer");

        Set(Obj("ReviewWindow", canvas, typeof(ReviewWindow)).GetComponent<ReviewWindow>(), "reviewMessage",
            new[] { "タマゴを10個も見つけましたね！", "よければこのゲームのレビューを書いてもらえませんか？" });
        var sign = Obj("Sign", null, new Vector2(-8, -6), typeof(Ralbevia.HitObject));
        Collider(sign, 1, 1, false);
        sign.GetComponent<Ralbevia.HitObject>().msg = "この先、タマゴの眠る地";
        var levelGold = Obj("LevelGold", null, new Vector2(9, 4), typeof(AppearControll), typeof(GoldObject));
        Collider(levelGold, 1, 1, true);
        // This gold carries AppearControll with appearRank 3 and disappearRank 99, plus amount 500
        // and appearRate 100.
        Set(levelGold.GetComponent<AppearControll>(), "appearRank", 3);
        Set(levelGold.GetComponent<AppearControll>(), "disappearRank", 99);
        Set(levelGold.GetComponent<GoldObject>(), "amount", 500);
        Set(levelGold.GetComponent<GoldObject>(), "appearRate", 100f);
        var bush = Obj("Bush", null, new Vector2(9, -4), typeof(RateDestroyer));
        Collider(bush, 1, 1, false);
        Set(bush.GetComponent<RateDestroyer>(), "rate", 30f);
        var chanceGold = Obj("ChanceGold", null, new Vector2(-12, 8), typeof(GoldObject));
        Collider(chanceGold, 1, 1, true);
        Set(chanceGold.GetComponent<GoldObject>(), "amount", 1000);
        // ChanceGold is worth 1000 but gets appearRate 20 instead of the 100 that Pickup uses.
        Set(chanceGold.GetComponent<GoldObject>(), "appearRate", 20f);

        Obj("MoveFloor", null, new Vector2(0, -8), typeof(MoveFloor));
        Collider(GameObject.Find("MoveFloor"), 2, 1, false);
        Obj("StopZone", null, new Vector2(-8, 0), typeof(StopZone));
        Collider(GameObject.Find("StopZone"), 1, 3, false);
        // Only maps below MapNames.Length get a change floor, so the last map has none; with n = 2
        // below the count, floorName is "3".
        if (n < MapNames.Length)
        {
            var floor = Obj("ChangeFloor", null, new Vector2(0, 8), typeof(ChangeFloor));
            Collider(floor, 2, 1, true);
            Set(floor.GetComponent<ChangeFloor>(), "floorName", (n + 1).ToString());
        }
    }

    /// <summary>
    /// Shared by the four plain pick-ups: the component type T is added to the object and then
    /// given amount and appearRate by field name.
    /// </summary>
    static void Pickup<T>(string name, Vector2 pos, int amount) where T : MonoBehaviour
    {
        var go = Obj(name, null, pos, typeof(T));
        Collider(go, 1, 1, true);
        Set(go.GetComponent<T>(), "amount", amount);
        Set(go.GetComponent<T>(), "appearRate", 100f);
    }
}

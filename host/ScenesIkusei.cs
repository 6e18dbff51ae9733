// The host's scene table, raising: NewAreaSelect and Ikusei.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;


public static partial class Scenes
{
    static void NewAreaSelect()
    {
        Camera();
        var canvas = Canvas();
        var m = Add<AreaSlectManager>(Obj("AreaSlectManager", canvas));
        Field(m, "tournamentPanel").SetActive(false);
        Field(m, "text");
        Field(m, "nextButton").GetComponent<Button>().interactable = false;
        string[] areas = { "闘技場", "城下町", "港町", "池", "山", "森" };
        for (int i = 0; i < areas.Length; i++)
        {
            var a = Obj(areas[i], null, new Vector2(-10 + 4 * i, 0));
            Collider(a, 3, 3, false);
            m.area.Add(a);
        }
    }

    static void Ikusei()
    {
        Camera();
        KakinManagerIfMissing();
        var canvas = Canvas();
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
            anim.SetClip("monster@" + t.animationName, 1.5f, "AnimationEnd");
            anim.SetClip("monster@" + t.animationName + "Error", 1.5f, "AnimationEnd");
        }
        anim.SetClip("monster@wait", 1f);

        var hp = Obj("Hpver", canvas, typeof(Slider), typeof(VerControl));
        ui.HpVer = hp.GetComponent<Slider>();

        // views: arrays a scene file fills
        // the panels start hidden; the code opens them
        foreach (var view in new[] { "TrainingPanelView", "MonsterBoxView", "TaisenPanelView", "WazaPanelView", "SkillPanelView", "PlayerStatusView" })
            Field(ui, view).SetActive(false);
        var box = Field(ui, "MonsterBoxView").GetComponent<MonsterBoxView>();
        var statusView = Field(box, "monsterPanelBG", typeof(StatusPanelView)).GetComponent<StatusPanelView>();
        Fill(statusView, "monsterStatusText", 8);   // StatusIndex.Type order
        foreach (var panel in new[] { "monstersPanelBG", "monsterPanelBG", "deletePanel", "buyBoxPanel" }) Field(box, panel).SetActive(false);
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
            int type = (int)m.type;
            b.GetComponent<Button>().onClick.AddListener(() => tap.MenuButton(type));
        }

        foreach (var p in new[] { "ItemPanal", "ShopPanal", "StatusPanal", "StatusEndPanal", "TournamentPanal", "TrainingSubPanal" })
            Field(ui, p).SetActive(false);

        // the list managers stay active (their Awake sets Instance); their UI sits in the panels they fill
        var tournament = Field(ui, "TournamentPanal");
        foreach (var f in new[] { "JoinButton", "TournamentDescriptionText", "TournamentMoneyText", "TournamentContent" })
            Field(ui, f).transform.SetParent(tournament.transform, false);
        Under(Field(ui, "ShopPanal"), Add<ShopManager>(Obj("ShopManager", canvas)), "shopContent", "itemNameText", "descriptionText", "countText", "priceText", "haveText", "shopNameText", "buyButton");
        Under(Field(ui, "ItemPanal"), Add<ItemManager>(Obj("ItemManager", canvas)), "itemContent", "itemNameText", "descriptionText", "useButton");
        Obj("SkillListManager", canvas, typeof(SkillListManager));
    }

    static void Under(GameObject panel, Component owner, params string[] fields)
    {
        foreach (var f in fields) Field(owner, f).transform.SetParent(panel.transform, false);
    }
}

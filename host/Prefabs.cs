// The host's prefab table: the prefab assets the game loads by Resources path or holds in prefab fields.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Prefabs
{
    /// <summary>Engine.ResourceBuilder: a prefab for a Resources path, null when the path is not a prefab.</summary>
    public static UnityEngine.Object Build(string path)
    {
        switch (path)
        {
            case "Prefabs/Window": return Window();
            case "Prefabs/Heart": return Prefab("Heart", typeof(SpriteRenderer));
            case "Prefabs/KakinShopPanel": return KakinShopPanel();
            case "Prefabs/UI/MonsterBoxContent": return MonsterBoxContent();
            case "Prefabs/Monster": return Monster();
            case "Prefabs/Effects/AtackEffect": return AtackEffect();
            // prefabs the scene table puts in prefab fields
            case "Host/LoadCanvas": return LoadCanvas();
            case "Host/FadeCanvas": return FadeCanvas();
            case "Host/NextPoint": return Prefab("NextPoint", typeof(SpriteRenderer));
            case "Host/ListButton": return ListButton("ListButton");
            case "Host/PopText": return DamageText();
            case "Host/CutInPanel": return CutIn();
        }
        return null;
    }

    /// <summary>A prefab asset of the host's own (built through Resources, so it stays outside the scene).</summary>
    public static GameObject Get(string name) { return Resources.Load<GameObject>("Host/" + name); }

    /// <summary>Made inside the resource builder, an object is an asset: no lifecycle until Instantiate copies it.</summary>
    static GameObject Prefab(string name, params Type[] components)
    {
        var go = new GameObject(name);
        foreach (var t in components) go.AddComponent(t);
        return go;
    }

    static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        foreach (var t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>Dialogue window: the confirm/cancel buttons start hidden (TextController shows them) and call ConfirmClick/CancelClick.</summary>
    static GameObject Window()
    {
        var w = Prefab("Window", typeof(TextController));
        var tc = w.GetComponent<TextController>();
        Scenes.Field(tc, "confirmButton").SetActive(false);
        Scenes.Field(tc, "cancelButton").SetActive(false);
        Scenes.Field(tc, "confirmButton").GetComponent<Button>().onClick.AddListener(tc.ConfirmClick);
        Scenes.Field(tc, "cancelButton").GetComponent<Button>().onClick.AddListener(tc.CancelClick);
        return w;
    }

    /// <summary>The crystal shop: its buttons call the panel's own handlers, one BuyCrystal(n) button per pack.</summary>
    static GameObject KakinShopPanel()
    {
        var p = Prefab("KakinShopPanel", typeof(KakinShop));
        var shop = p.GetComponent<KakinShop>();
        Scenes.Field(shop, "crystalAmountText");
        for (int i = 0; i < Scenes.CrystalPacks.Length; i++)
        {
            int pack = i;
            Scenes.Btn(p, "CrystalButton" + i, "魔光石 x " + Scenes.CrystalPacks[i], () => shop.BuyCrystal(pack));
        }
        Scenes.Field(shop, "koukokuBuyButton", typeof(Button)).GetComponent<Button>().onClick.AddListener(shop.BuyAdsRemove);
        Scenes.Field(shop, "reStoreButton").GetComponent<Button>().onClick.AddListener(shop.PressReStoreButton);
        Child(p, "closeButton", typeof(Button)).GetComponent<Button>().onClick.AddListener(shop.SelfDestroy);
        return p;
    }

    /// <summary>A box entry: name, image and the ranked-battle mark (hidden; MonsterListDisp shows it on the chosen one).</summary>
    static GameObject MonsterBoxContent()
    {
        var c = Prefab("MonsterBoxContent", typeof(Button), typeof(Image), typeof(MonsterContentView));
        var view = c.GetComponent<MonsterContentView>();
        Scenes.Field(view, "nameText");
        Scenes.Field(view, "image");
        var mark = Scenes.Field(view, "selectImage", typeof(Text));
        mark.GetComponent<Text>().text = "対戦";
        mark.SetActive(false);
        return c;
    }

    static GameObject Monster()
    {
        var m = Prefab("Monster", typeof(SpriteRenderer), typeof(Animator), typeof(BattleMonster), typeof(AtackCnt), typeof(DamagePer), typeof(MonsterState));
        m.GetComponent<BattleMonster>().sp = m.GetComponent<SpriteRenderer>();
        Scenes.Field(m.GetComponent<MonsterState>(), "icon").SetActive(false);   // the faint mark
        m.GetComponent<Animator>().SetClip("Atk", 0.3f);
        return m;
    }

    /// <summary>The attack effect ends itself by the EndAnim event of the controller SetAnim gives it (Animator/<effect>).</summary>
    static GameObject AtackEffect()
    {
        var e = Prefab("AtackEffect", typeof(SpriteRenderer), typeof(Animator), typeof(AtackEffect));
        foreach (var effect in new[] { "Normal", "Punch", "Scrabble", "Bite", "Slashing", "Magic" })
            e.GetComponent<Animator>().SetClip("Animator/" + effect, 0.5f, "EndAnim");
        return e;
    }

    static GameObject LoadCanvas()
    {
        var lc = Prefab("LoadCanvas", typeof(LoadCanvas));
        Scenes.Set(lc.GetComponent<LoadCanvas>(), "childObject", Child(lc, "Loading", typeof(Text)));
        lc.transform.Find("Loading").GetComponent<Text>().text = "Now Loading...";
        lc.transform.Find("Loading").gameObject.SetActive(false);
        return lc;
    }

    static GameObject FadeCanvas()
    {
        return Prefab("FadeCanvas", typeof(Fade), typeof(DontDestroy));
    }

    /// <summary>A list button (items, shop, training, tournaments): Find makes its named child texts.</summary>
    static GameObject ListButton(string name)
    {
        var b = Prefab(name, typeof(Image), typeof(Button));
        Child(b, "Text", typeof(Text));
        return b;
    }

    static GameObject DamageText()
    {
        var d = Prefab("DamageText", typeof(TipText));
        var text = Child(d, "Successful-or-not", typeof(TMPro.TextMeshProUGUI));   // BattleManager places it at the target
        Scenes.Set(d.GetComponent<TipText>(), "succesText", text);
        Scenes.Set(d.GetComponent<TipText>(), "text", text.GetComponent<TMPro.TextMeshProUGUI>());
        return d;
    }

    /// <summary>The cut-in ends with CutInPanelControl.AnimationEnd after the "CutIN" clip.</summary>
    static GameObject CutIn()
    {
        var c = Prefab("CutInPanel", typeof(Animator), typeof(CutInPanelControl));
        Scenes.Set(c.GetComponent<CutInPanelControl>(), "text", Child(c, "Text", typeof(TMPro.TextMeshProUGUI)).GetComponent<TMPro.TextMeshProUGUI>());
        c.GetComponent<Animator>().SetClip("CutIN", 1.0f, "AnimationEnd");
        return c;
    }
}

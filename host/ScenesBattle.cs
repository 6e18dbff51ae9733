// The host's scene table, Event and Battle.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The Event scene is only a camera, a canvas and a root object carrying EventManager.
    /// </summary>
    static void Event()
    {
        Camera();
        Canvas();
        Obj("EventManager", null, typeof(EventManager));
    }

    static void Battle()
    {
        Camera();
        var canvas = Canvas();
        var bm = Add<BattleManager>(Obj("BattleManager", null));
        Set(bm, "contents", Obj("Contents", canvas, typeof(ShakeObj)));
        Set(bm, "canvas", canvas);
        Set(bm, "mainCanvas", canvas);
        Fill(bm, "monsterNameTexts", 4);
        Fill(bm, "statusTexts", 4);
        Fill(bm, "otherStatusTexts", 4);
        var pos = Fill(bm, "monsterPosition", 4);
        // Spreads the four monster slots 4 units apart on the x axis: i = 0, 1, 2, 3 gives x = -6,
        // -2, 2, 6 at y 0.
        for (int i = 0; i < 4; i++) pos[i].transform.position = new Vector3(-6 + 4 * i, 0, 0);
        bm.damageText = Prefabs.Get("PopText");
        bm.CutInPanel = Prefabs.Get("CutInPanel");
    }
}

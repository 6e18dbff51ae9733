// Tournaments (Ikusei's panel, the intro event, the battle, the result), battles (Battle scene) and events (Event
// scene, visitor events); then the rules they rest on (damage, hit chance, element and type corrections, faint, turn
// order and limit, places, event effects, visitor rolls).
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using static Model.MonsterAttribution;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// This is a property, not a field, so each use reads Game.Save.successData again and follows
    /// whatever save Game.Start or Raising last set up.
    /// </summary>
    static SuccessData Sd => Game.Save.successData;

    /// <summary>
    /// Every stat except HP takes the one value, so the tests use Mon(999, 999) as the monster that
    /// wins and Mon(1, 1) as the one that loses.
    /// </summary>
    static MonsterData Mon(int stat, int hp, string name = "ぷち") =>
        new MonsterData(0) { Name = name, Hp = hp, Atk = stat, Def = stat, Speed = stat, Wis = stat, Acc = stat, Eva = stat };

    /// <summary>A player in the middle of a raise on the given day, started from the title as the program does.</summary>
    static void Raising(int day, MonsterData monster, Action<SaveData> prep = null)
    {
        Game.Start(null);
        // The fixed seed is set after Game.Start, so the run's random draws (drawn enemies, hit
        // rolls, visitor rolls) repeat from one run to the next.
        UnityEngine.Random.InitState(8);
        var s = Game.Save;
        s.userName = "タロウ"; s.userId = "u8"; s.titleDouiBoolInt = 1; s.isTraining = true;
        // The tournament tests start on day 6, where the tournament panel opens; the other tests
        // use day 4.
        s.successData.MonsterData = monster; s.successData.Week = 1; s.successData.DayOfTheWeek = day;
        // This marks the day's visitor roll as already done, so no visitor event is drawn on
        // arrival; Visit clears the flag again to force a roll.
        s.successData.IsVisitorEventCheck = true;
        // prep runs after the defaults above, so it can override any of them, and before Save, so
        // its changes are what the title loads.
        prep?.Invoke(s);
        s.Save();
        Game.Load("Title");
        Game.Do("button StartButton", "wait 3");
    }

    /// <summary>Clicks through windows (collecting what they showed) until the test holds, at most n times.</summary>
    static string ClickUntil(Func<bool> done, int n = 200)
    {
        var seen = new List<string>();
        // done is checked before each round, so a test that already holds costs no click. After n
        // rounds the loop stops without failing, and the caller's asserts catch that case.
        for (int i = 0; i < n && !done(); i++)
        {
            seen.Add(Said());
            Game.Do("click", "click", "wait 1");
        }
        // The state where the loop stopped is read as well, so the window that made done true is
        // part of the result.
        seen.Add(Said());
        return string.Join("\n", seen);
    }

    /// <summary>The open window's speaker and all its sentences, else the screen.</summary>
    static string Said()
    {
        // With no open window, or one without a TextController, the whole screen dump is returned
        // instead.
        var w = WindowControl.Instance.GetWindow()?.GetComponent<TextController>();
        if (w == null) return Game.Screen();
        var bg = (Image)Scenes.Get(w, "nameBG");
        // The speaker prefix is added only while the name background is shown, so narration lines
        // start with no name.
        string who = bg != null && bg.gameObject.activeInHierarchy ? ((Text)Scenes.Get(w, "nameText")).text + ": " : "";
        return who + string.Join(" / ", w.sentences);
    }

    /// <summary>Clicks on until the scene is loaded (and its first windows, after the fade, are read).</summary>
    static string Reach(string scene)
    {
        // This clicks until the scene loads, waits out the fade, then clicks until no window is
        // left. The two readings are joined, so the text covers the old scene's last talk and the
        // new scene's opening talk.
        string seen = ClickUntil(() => Game.SceneName == scene);
        Game.Do("wait 2");
        return seen + ClickUntil(() => WindowControl.Instance.GetWindow() == null);
    }

    /// <summary>
    /// Both conditions must hold, because a button can be interactable yet hidden, or shown yet
    /// switched off.
    /// </summary>
    static bool Pressable(string path) { var b = Commands.FindObject(path).GetComponent<Button>(); return b.interactable && b.gameObject.activeInHierarchy; }

    [Fact]
    public void TournamentWinPaysExpPrizeAndClearsTheTier()
    {
        Raising(6, Mon(999, 999));
        // This clicks through the morning talk until the tournament panel opens; that talk must
        // name the tournament day.
        string talk = ClickUntil(() => IkuseiUIManager.Instance.TournamentPanal.activeInHierarchy);
        Assert.Contains("モンスター大会の日", talk);
        var tiers = IkuseiUIManager.Instance.TournamentContent.transform.Cast<Transform>().Select(t => t.Find("ItemName").GetComponent<Text>().text).ToArray();
        Assert.Equal(new[] { "Gランク大会" }, tiers);   // nothing cleared yet: G only
        Assert.False(Pressable("JoinButton"));

        // Selecting the only tier colours its button yellow; joining then opens the match panel
        // with that tier's title.
        Game.Do("button ListButton(Clone)");
        Assert.Equal(Color.yellow, Commands.FindObject("ListButton(Clone)").GetComponent<Image>().color);
        Game.Do("button JoinButton");
        Assert.Equal("Gランク大会", IkuseiUIManager.Instance.TaisenPanelView.TitleText.text);
        // The battle list holds four monsters: the player's and three drawn enemies, all from
        // tournament 0, the G tier.
        Assert.Equal(4, BattleData.Instance.monsterList.Count);
        var drawn = CSVLoader.Instance.GetEnamyMasters().Where(e => Sd.EnamyList.Contains(e.MonsterNumber)).ToList();
        Assert.Equal(3, drawn.Count);
        Assert.All(drawn, e => Assert.Equal(0, e.TournamentNumber));

        Game.Do("button taisenButton", "wait 3");
        Assert.Equal("Event", Game.SceneName);
        Assert.Equal((2, 0), (Sd.Week, Sd.DayOfTheWeek));   // the week advanced
        // The chain is Battle, then back to Event for the result, then Ikusei; each Reach adds the
        // talk of its stretch.
        string all = Reach("Battle") + Reach("Event") + Reach("Ikusei");
        Assert.Empty(Game.Errors);
        foreach (var line in new[] { "会場に着きました！", "Gランクの大会開催です。", "戦闘に勝利した。", "ミーナ: 優勝おめでとうございます！",
            "Gランク大会優勝おめでとうございます！", "ブリーダーとしてのレベルが上がった" })
            Assert.Contains(line, all);
        // The results are a 500 prize, ClearRank 0 (the value under which the next test is offered
        // F as well as G) and hero exp 101.
        Assert.Equal((500, 0, 101), (Sd.Money, Sd.ClearRank, Game.Save.heroData.exp));
        Assert.False(Sd.IsTournament);
        Assert.True(Game.Save.isTraining);
    }

    [Fact]
    public void TournamentTierSelectionAndALossRetiresTheMonster()
    {
        // ClearRank 0 opens F alongside the cleared G tier, and stat 1 with HP 1 makes the monster
        // lose.
        Raising(6, Mon(1, 1), s => s.successData.ClearRank = 0);
        ClickUntil(() => IkuseiUIManager.Instance.TournamentPanal.activeInHierarchy);
        var buttons = IkuseiUIManager.Instance.TournamentContent.transform.Cast<Transform>().Select(t => t.GetComponent<Button>()).ToArray();
        Assert.Equal(new[] { "Fランク大会", "Gランク大会" }, buttons.Select(b => b.transform.Find("ItemName").GetComponent<Text>().text));
        // The buttons are taken in list order, F first, and clicked by invoking onClick on them.
        buttons[0].onClick.Invoke();
        Assert.True(Pressable("JoinButton"));
        buttons[1].onClick.Invoke();   // a cleared tier: shown, not joinable
        Assert.False(Pressable("JoinButton"));
        // Only the button chosen last stays yellow; the one chosen before it goes back to white.
        Assert.Equal(Color.white, buttons[0].GetComponent<Image>().color);
        Assert.Equal(Color.yellow, buttons[1].GetComponent<Image>().color);
        buttons[0].onClick.Invoke();
        Game.Do("button JoinButton", "button taisenButton", "wait 3");

        string all = Reach("Battle") + Reach("Event") + Reach("Ikusei");
        Assert.Empty(Game.Errors);
        foreach (var line in new[] { "Fランクの大会開催です。", "戦闘に敗北した。" }) Assert.Contains(line, all);
        Assert.DoesNotContain("順位は", all);   // no placing line in an event battle
        Assert.Contains("負けてしまいましたね…。", all);          // the intro event's lose row
        Assert.Contains("負けてしまいましたね……。", all);        // the assistant's retire talk
        Assert.Equal("ぷち", Assert.Single(Game.Save.myMonsterList).Name);   // retired into the box
        Assert.False(Sd.IsTournament);
    }

    /// <summary>
    /// HP 9999 with every other stat at 1 keeps all four standing, since a hit does only about
    /// 1*1/((1+1)*0.3) = 1.7 by the damage test's formula. Acc 999 against Eva 0 makes every attack
    /// hit.
    /// </summary>
    static MonsterData Fighter(string name, int speed, WazaData waza = null) =>
        Mon(1, 9999, name).Also(m => { m.Speed = speed; m.Acc = 999; m.Eva = 0; if (waza != null) m.WazaList = new List<WazaData> { waza }; });

    /// <summary>
    /// Power and accuracy are both 1. The tests vary the faint rate, the magic flag and the effect
    /// name, and the effect name selects a type's move bonus (Bite).
    /// </summary>
    static WazaData Waza(string name, float faint = 0f, bool magic = false, string effect = "Punch") =>
        new WazaData { WazaName = name, Power = 1f, Acc = 1f, FaintRate = faint, MagicFlug = magic, EffectName = effect };

    [Fact]
    public void BattleRunsTwentyAttacksByGaugeThenRanksByRemainingHpAndReturnsToIkusei()
    {
        Raising(4, Mon(10, 100));
        // With neither a tournament nor an event battle, the battle ends on its own result line
        // with a placing and goes back to Ikusei.
        Sd.IsTournament = false;
        Sd.IsEventBattle = false;
        var swoon = Waza("ねむりこぶし", faint: 1f);
        // Speed 600 against 0 makes はやい's gauge fill first. はやい and のろいA carry a sure faint move;
        // B and C have only the normal attack.
        BattleData.Instance.monsterList = new List<MonsterData> { Fighter("はやい", 600, swoon), Fighter("のろいA", 0, swoon), Fighter("のろいB", 0), Fighter("のろいC", 0) };
        BattleData.Instance.monsterList[0].IsMyMonster = true;
        // The 2.3 seconds cover the fade. The cut-in is still up at that point and is gone 1.5
        // seconds later.
        Game.Do("scene Battle", "wait 2.3");
        Assert.NotNull(Game.Find<CutInPanelControl>());   // after the fade the battle starts with a cut-in
        Game.Do("wait 1.5");
        Assert.Null(Game.Find<CutInPanelControl>());

        var texts = new List<string>();
        GameObject last = null;
        bool effectSeen = false, effectEnded = true;
        // The loop is capped at 300 rounds, so a battle that never ends fails the asserts below
        // instead of hanging.
        for (int i = 0; i < 300 && Game.SceneName == "Battle"; i++)
        {
            var w = WindowControl.Instance.GetWindow();
            // Each new window is recorded once, compared by object, however many rounds it stays
            // open.
            if (w != null && w != last) { texts.Add(string.Join("\n", w.GetComponent<TextController>().sentences)); last = w; }
            // When a hit effect is on screen, the test waits a second and requires it to be gone.
            // effectEnded stays false if any single effect outlives that second.
            if (UnityEngine.Object.FindObjectsOfType<AtackEffect>().Length > 0) { effectSeen = true; Game.Do("wait 1"); effectEnded &= UnityEngine.Object.FindObjectsOfType<AtackEffect>().Length == 0; }
            // The result line, which starts with 戦闘に, ends the loop.
            if (texts.Count > 0 && texts.Last().StartsWith("戦闘に")) break;
            Game.Do("click", "click", "wait 0.5");
        }
        Assert.True(effectSeen && effectEnded);   // each hit's effect ends itself by its animation event
        Assert.Equal("残り攻撃回数 : 0", ((Text)Scenes.Get(Game.Find<BattleManager>(), "limitText")).text);
        // A recovery line counts as an action because it takes the fainted monster's turn;
        // together, attacks and recoveries must add up to exactly the 20-attack limit.
        var attacks = texts.Where(t => t.Contains("をした。") || t.Contains("正気に戻った")).ToList();
        Assert.Equal(20, attacks.Count);
        int fast = attacks.Count(t => t.StartsWith("はやい"));
        Assert.True(fast >= 8, "the fastest gauge acts most: " + fast);
        // a fainted monster's next action is its recovery
        Assert.Contains(attacks, t => t.Contains("気絶した。"));
        // For each faint, the fainted monster's next line must be its recovery; if it never acts
        // again, the fallback string lets the check pass.
        for (int i = 0; i < attacks.Count; i++)
            foreach (var name in new[] { "のろいA", "のろいB", "のろいC", "はやい" }.Where(n => attacks[i].Contains(n + "は気絶した。")))
                Assert.StartsWith(name + "は正気に戻った。", attacks.Skip(i + 1).FirstOrDefault(t => t.StartsWith(name + "は")) ?? name + "は正気に戻った。");

        var list = BattleData.Instance.monsterList;
        // After the battle the list is sorted by HP ratio, highest first, and the player's place
        // in it is the 1-based Ranking.
        for (int i = 1; i < list.Count; i++) Assert.True(list[i - 1].HpRatio >= list[i].HpRatio);
        int mine = list.FindIndex(m => m.IsMyMonster);
        Assert.Equal(mine + 1, Sd.Ranking);
        // Only first place counts as a win; any other place loses and names the place, so third in
        // the list gives 順位は3位でした。
        Assert.Equal(mine == 0 ? "戦闘に勝利した。" : "戦闘に敗北した。\n順位は" + (mine + 1) + "位でした。", texts.Last());
        Reach("Ikusei");
        Assert.Empty(Game.Errors);
    }

    [Fact]
    public void BattleWithoutAFadeCanvasStartsAndEndsBackInIkusei()
    {
        Game.Start();   // the title's kept objects, no fade canvas yet
        var s = Game.Save;
        s.userName = "タロウ"; s.titleDouiBoolInt = 1; s.isTraining = true;
        s.successData.MonsterData = Mon(10, 100); s.successData.IsVisitorEventCheck = true;
        s.Save();
        BattleData.Instance.monsterList = new List<MonsterData> { Fighter("はやい", 600), Fighter("のろい", 0) };
        BattleData.Instance.monsterList[0].IsMyMonster = true;
        Game.Do("scene Battle");
        // Loading Battle creates no Fade, and the singleton must be the manager that the scene
        // holds.
        Assert.Null(Game.Find<Fade>());
        Assert.Same(Game.Find<BattleManager>(), BattleManager.Instance);
        Reach("Ikusei");
        Assert.Empty(Game.Errors);
    }

    /// <summary>
    /// Stat 50 gives Def and Wis of 50, Eva 0 lets every attack land, and 100000 HP means no hit
    /// knocks it out. The Image with a MonsterState is where a faint shows its icon.
    /// </summary>
    static MonsterData Target(MonsterAttribution at) =>
        Mon(50, 100000, "まと").Also(t => { t.Eva = 0; t.Attribution = at; t.TmpHp = 100000; t.Image = new GameObject("まと", typeof(MonsterState)); });

    /// <summary>
    /// Stat 100 and Acc 999 make every attack hit against Target's Eva 0; the type defaults to
    /// ガーディアン.
    /// </summary>
    static MonsterData Attacker(MonsterAttribution at, MonsterType type = MonsterType.ガーディアン, WazaData waza = null) =>
        Mon(100, 100, "せめ").Also(a => { a.Acc = 999; a.Attribution = at; a.Type = type; if (waza != null) a.WazaList = new List<WazaData> { waza }; });

    /// <summary>Attacks until the move (or the normal attack) is the one drawn; returns the damage dealt.</summary>
    static int Hit(MonsterData a, MonsterData t, string move = "通常攻撃")
    {
        var am = new AtackManager();
        for (int i = 0; i < 200; i++)
        {
            int before = t.TmpHp;
            string text = string.Join("\n", am.Atack(a, t, null));
            if (text.Contains(move + "をした")) return before - t.TmpHp;
            // The damage of any other draw is undone, so only the wanted move's damage is
            // returned; after 200 draws without that move the test fails.
            t.TmpHp = before;
        }
        throw new Exception("never drew " + move);
    }

    [Fact]
    public void DamageFollowsTheFormulaWithElementAndTypeCorrections()
    {
        Game.Start();
        // H pairs an attacker of element x with a target of element y. Results are cut to whole
        // numbers, so 222*1.2 = 266.4 gives 266 and 222*0.8 = 177.6 gives 177.
        int H(MonsterAttribution x, MonsterAttribution y) => Hit(Attacker(x), Target(y));
        // 100*100 / ((100 + 50) * 0.3) = 222; 得意 x1.2, 不得意 x0.8
        Assert.Equal(new[] { 222, 266, 177, 266, 266, 222 }, new[] { H(炎, 光), H(水, 炎), H(水, 草), H(闇, 光), H(光, 闇), H(光, 光) });
        // a magic move pits Wis against Wis; a type's move bonus (ドラゴン: Bite) scales the power: 110*110/(160*0.3) = 252
        var strongDef = Target(光).Also(t => t.Def = 999);
        // Magic pits Wis against Wis: 100 against the target's 50 gives the same 222, and Def 999
        // changes nothing.
        Assert.Equal(222, Hit(Attacker(光, waza: Waza("ひかり", magic: true, effect: "Magic")), strongDef, "ひかり"));
        Assert.Equal(252, Hit(Attacker(光, MonsterType.ドラゴン, Waza("かみつき", effect: "Bite")), Target(光), "かみつき"));
        // ガーディアン has no bonus for Bite, so the plain 222 stays.
        Assert.Equal(222, Hit(Attacker(光, MonsterType.ガーディアン, Waza("かみつき", effect: "Bite")), Target(光), "かみつき"));
        // at least 1, also when weak
        var weak = Attacker(水).Also(a => a.Atk = 1);
        // The raw value is 1*1/((1+999)*0.3), about 0.003 before the weakness applies, far below
        // 1, yet the result is held at 1.
        Assert.Equal(1, Hit(weak, Target(草).Also(t => t.Def = 999)));
    }

    [Fact]
    public void HitChanceFallsWithEvasionToATenthAndKnockOutAndFaintAreReported()
    {
        Game.Start();
        var am = new AtackManager();
        var a = Attacker(光);
        a.Acc = 0;
        var t = Target(光);
        t.Eva = 999;
        int hits = 0;
        // Acc 0 against Eva 999 gives 2000 tries at the held chance of 0.1, which should come to
        // about 200 hits.
        for (int i = 0; i < 2000; i++) { t.TmpHp = 100000; am.Atack(a, t, null); if (am.Succes) hits++; }
        Assert.InRange(hits, 140, 260);   // 0.9 - 0.999 is held at 0.1
        a.Acc = 999; t.Eva = 0; hits = 0;
        for (int i = 0; i < 200; i++) { t.TmpHp = 100000; am.Atack(a, t, null); if (am.Succes) hits++; }
        Assert.Equal(200, hits);

        // exactly the damage left knocks out; one more HP does not
        t.TmpHp = 222;
        // 222 is the normal attack's damage for this pair, the same as in the damage test.
        Assert.Contains("まとは戦闘不能になった。", am.Atack(a, t, null));
        t.TmpHp = 223;
        Assert.DoesNotContain("まとは戦闘不能になった。", am.Atack(a, t, null));

        // a sure faint move: the target faints once (gauge emptied, mark shown) and is not fainted again
        var f = Attacker(光, waza: Waza("ねむりこぶし", faint: 1f));
        // The gauge is set full beforehand so the faint can be seen emptying it to 0.
        t.AtackCnt = 500;
        var am2 = new AtackManager();
        string[] said = null;
        // The attacks repeat until ねむりこぶし is the move drawn, with HP refilled each time.
        for (int i = 0; i < 200 && (said == null || !string.Join("", said).Contains("ねむりこぶし")); i++) { t.TmpHp = 100000; said = am2.Atack(f, t, null); }
        Assert.Equal("まとは気絶した。", said.Last());
        Assert.Equal(0f, t.AtackCnt);
        Assert.True(t.Image.GetComponent<MonsterState>().transform.Find("icon").gameObject.activeSelf);
        // The target is the only monster listed as fainted.
        Assert.Equal(new[] { t }, am2.SwoonList);
        Assert.Single(am2.Atack(f, t, null));   // already fainted: no second faint line

        // the move table reads the same on a device whose locale writes 0,95
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        // de-DE writes decimals with a comma, yet the table must still read 0.95 as 0.95. The
        // finally block restores the culture for the tests that follow.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try { var moves = new WazaTable(); moves.Load(); Assert.Equal((1.0f, 0.95f), (moves.All[0].Power, moves.All[0].Acc)); }
        finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
    }

    /// <summary>
    /// These are the common visitor events; the visitor test expects each to come exactly once.
    /// </summary>
    static readonly int[] Common = { 300, 302, 303, 304, 306, 500 };

    /// <summary>Rolls the day's visitor check (as each morning does) until a visitor comes; returns the rolls.</summary>
    static int Visit(bool fade = true)
    {
        // Each try is a new morning: the check flag is cleared and one roll is made. The method
        // returns the 1-based try on which a visitor came, or 0 after 500 tries.
        for (int i = 1; i <= 500; i++)
        {
            Sd.IsVisitorEventCheck = false;
            new VisitorEventManager().EventDecision(fade);
            if (Sd.IsEvent) return i;
        }
        return 0;
    }

    [Fact]
    public void VisitorEventShowsItsRowsAppliesScaledStatsAndAddsTheFlag()
    {
        // exp 100 puts the hero at level 2, and every common event except 300 is marked as seen,
        // so 300 is the only one left to draw.
        Raising(4, Mon(10, 100), s => { s.heroData.exp = 100; s.successData.ExitCommonEvent = Common.Where(e => e != 300).ToList(); });
        Reach("Ikusei");
        Assert.True(Visit() > 0);
        Assert.Equal(300, Sd.EventID);
        Assert.Contains(300, Sd.ExitCommonEvent);
        string all = Reach("Event") + Reach("Ikusei");
        Assert.Empty(Game.Errors);
        // {0}, no speaker; speaker; {value}: 10 scaled by hero level 2
        foreach (var line in new[] { "\nタロウさんのもとに旅の武道家がたずねてきた。", "武道家: きみのモンスター", "\n攻撃力が12上がった！", "武道家: また来るよ！" })
            Assert.Contains(line, all);
        // The result is the base 10 plus the event's 10 scaled to 12 at level 2.
        Assert.Equal(22, Sd.MonsterData.Atk);
        // Event 300 leaves flag 301 behind for the flagged event.
        Assert.Equal(new[] { 301 }, Sd.EventFlugList);
        Assert.False(Sd.IsEvent);
        Assert.Equal("Ikusei", Game.SceneName);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void EventBattleGoesOnAtTheWinOrLoseRows(bool strong)
    {
        var m = strong ? Mon(999, 9999) : Mon(1, 1);
        // Def is fixed at 100 in both cases, so the win's +5 shows as 105.
        m.Def = 100;
        Raising(4, m, s => { s.successData.EventID = 500; s.successData.IsEvent = true; });
        // The chain is Event, then the battle, then back to Event for the win or lose rows, then
        // Ikusei.
        string all = Reach("Event") + Reach("Battle") + Reach("Event") + Reach("Ikusei");
        Assert.Empty(Game.Errors);
        Assert.Contains("勝負を挑んできた！", all);
        Assert.Contains("なぞの訪問モンスター", all);   // the event's enemy in the battle
        Assert.Equal(strong, all.Contains("撃退した！\n防御力が5上がった！"));
        Assert.Equal(!strong, all.Contains("去っていった…。"));
        Assert.Equal(strong ? 105 : 100, Sd.MonsterData.Def);
        Assert.False(Sd.IsEventBattle);
        Assert.Equal("Ikusei", Game.SceneName);
    }

    [Fact]
    public void EventEffectsApplyStaminaMovesSkillsTrainingLevelsAndSeveralStats()
    {
        // Each run saves the pending event, reloads Ikusei and walks through the Event scene and
        // back, so the effects add up across runs.
        void Run(int id) { Sd.EventID = id; Sd.IsEvent = true; Game.Save.Save(); Game.Load("Ikusei"); Reach("Event"); Reach("Ikusei"); }
        Raising(4, Mon(10, 100), s => s.heroData.exp = 100);
        Reach("Ikusei");
        Run(302);   // 体力|20: the stamina limit, not scaled
        Assert.Equal(120, Sd.MaxStamina);
        Run(303);   // WIS|8 scaled, then the 賢さ training level
        // At level 2 the asserted numbers match a scale of 1.2, cut to whole numbers: 8 gives 9.6,
        // so 9, and 6 gives 7.2, so 7.
        Assert.Equal(10 + 9, Sd.MonsterData.Wis);
        // The event itself sets the 賢さ training count to 10.
        Assert.Equal(10, Game.Save.trainingCnt[(int)Define.TRAINING.TYPE.賢さ]);
        Run(304);   // SKILL|2
        Assert.Equal("頑丈", Assert.Single(Sd.MonsterData.PassivSkillList).SkillName.ToString());
        Run(306);   // SPEED|6[+]EVA|6
        Assert.Equal((17, 17), (Sd.MonsterData.Speed, Sd.MonsterData.Eva));
        Run(301);   // WAZA|3, once
        // A second run of 301 must not add the move again.
        Run(301);
        Assert.Equal("きりさき", Assert.Single(Sd.MonsterData.WazaList).WazaName);
        Assert.Empty(Game.Errors);
    }

    [Fact]
    public void VisitorsComeOnAllowedDaysElevenInAHundredFlaggedFirstEachCommonOnce()
    {
        Game.Start(null);
        Sd.MonsterData = Mon(10, 100);
        Sd.Week = 1;
        void Day(int season, int week, int day, bool tournament = false)
        {
            // Day also resets the event state, so each case starts with nothing seen and nothing
            // flagged.
            Sd.Season = (Section)season; Sd.Week = week; Sd.DayOfTheWeek = day; Sd.IsTournament = tournament;
            Sd.IsEvent = false; Sd.ExitCommonEvent.Clear(); Sd.EventFlugList.Clear();
        }
        // These are three days on which no visitor may come, the third of them a tournament day;
        // on each one, no visitor comes and the check flag stays unset.
        foreach (var (season, week, day, tour) in new[] { (0, 1, 3, false), (1, 2, 6, false), (1, 1, 2, true) })
        { Day(season, week, day, tour); Assert.Equal(0, Visit(false)); Assert.False(Sd.IsVisitorEventCheck); }
        // a roll per day: 11 in 100
        int came = 0;
        // Each roll on an allowed day sets the check flag, and 1000 rolls at 11 in 100 should give
        // about 110 visitors.
        for (int i = 0; i < 1000; i++) { Day(0, 1, 4); Sd.IsVisitorEventCheck = false; new VisitorEventManager().EventDecision(false); Assert.True(Sd.IsVisitorEventCheck); came += Sd.IsEvent ? 1 : 0; }
        Assert.InRange(came, 70, 150);
        // the flagged event comes first and only once
        Day(1, 1, 0);
        // A flagged event comes before any other, and its flag is removed afterwards.
        Sd.EventFlugList.Add(301);
        Visit(false);
        Assert.Equal(301, Sd.EventID);
        Assert.Empty(Sd.EventFlugList);
        // each common event once, then none
        Day(1, 1, 0);
        var seen = new List<int>();
        // Six visits draw the six common events in any order; once all have been seen, no visitor
        // comes.
        for (int i = 0; i < 6; i++) { Sd.IsEvent = false; Visit(false); seen.Add(Sd.EventID); }
        Assert.Equal(Common, seen.OrderBy(e => e));
        Sd.IsEvent = false;
        Assert.Equal(0, Visit(false));
    }
}

static class TestExt
{
    /// <summary>
    /// Also runs f on x and hands x back, for setting objects up inline. The changes reach the
    /// caller only when T is a reference type, since a struct is passed as a copy.
    /// </summary>
    public static T Also<T>(this T x, Action<T> f) { f(x); return x; }
}

// Ranked battles (TaisenManeger), the ranking (RankingPanel), player records and the game-server stand-in.
using System.Collections.Generic;
using System.Linq;
using LitJson;
using Model;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Exercises ranked battles, the ranking panel and the player records kept on the server. Each test
/// drives the game with Game.Do, then checks Game.Save, the panel components and what
/// GameServer.Handle returns. Player starts the game, writes a save holding an earlier raised
/// monster and enters Ikusei. Opponent posts other players' records, and Record reads any record
/// back; both build their requests from the same Server prefix. Game.Save, BattleData.Instance, the
/// panel singletons and GameServer's records carry over between the steps of a test, so each test
/// first sets up the player, then the opponents, then opens the panel.
/// </summary>
public class RankedTests
{
    /// <summary>
    /// Prefix joined to every script name handed to GameServer.Handle: posting and reading records
    /// here, and the ranking fetch in the update test.
    /// </summary>
    const string Server = "https://game-server.example/PokeFarm/";

    /// <summary>A player who raised one monster before and is in Ikusei on a new raise (Title → Ikusei).</summary>
    static void Player(int points = 0, int crystal = 30, int ticket = 0)
    {
        // The game must be started before Game.Save is filled. Save() then stores these values
        // before StartButton is pressed, so the Title scene loads a player who already has an id,
        // a name and a raise in progress.
        Game.Start();
        var s = Game.Save;
        s.titleDouiBoolInt = 1;
        s.userId = "me0000000000";
        s.userName = "タロウ";
        s.isTraining = true;
        s.userRankPoint = points;
        s.crystal = crystal;
        s.pvpTicket = ticket;
        // Number 2 is the earlier raised monster. The ranked test expects 2 as the first entry in
        // BattleData because this monster is the one sent for the player.
        s.myMonsterList.Add(new MonsterData(2));
        s.successData.MonsterData = new MonsterData(0);
        s.Save();
        Game.Do("button StartButton", "wait 2");
        // Fails here, rather than later in a confusing way, if the Title did not hand over to
        // Ikusei.
        Assert.Equal("Ikusei", Game.SceneName);
    }

    /// <summary>Another player's record, as their game posts it.</summary>
    static void Opponent(string uid, int points, int monster = 1)
    {
        // The fields a game posts for a new record. userRank is fixed at "3", and monsterData is
        // serialised by the same StringConverter the game uses, so the ranked panel can read the
        // monster back.
        var f = new Dictionary<string, string>
        {
            { "uid", uid }, { "name", uid }, { "userRank", "3" }, { "userRankPoint", points.ToString() }, { "crystal", "0" },
            { "battle", "0" }, { "win", "0" }, { "lose", "0" }, { "version", "1" },
            { "monsterData", new StringConverter().MonsterdataToString(new MonsterData(monster)) },
        };
        // Any code but 200 means the record was not stored, and the opponent lists below would
        // then be wrong.
        Assert.Equal(200, GameServer.Handle(Server + "newmydata_post.php", f).Code);
    }

    static ServerData Record(string uid)
    {
        // The version=1 query matches the version the records are posted with.
        string text = GameServer.Handle(Server + "mydata_get.php?uid=" + uid + "&version=1", null).Text;
        // The server answers with the text "null" when the uid has no record; that becomes a null
        // result instead of a parse error.
        return text == "null" ? null : JsonMapper.ToObject<ServerData>(text);
    }

    /// <summary>Clicks through the open windows.</summary>
    static void Talk() { for (int i = 0; i < 30 && Game.Screen().Contains("[window]"); i++) Game.Do("click", "wait 0.5"); }

    /// <summary>The 対戦 entry: the box's stored monster, its status panel's taisenButton.</summary>
    static readonly string[] Taisen = { "button listButton", "button MonsterBoxContent(Clone)", "button monsterPanelBG/taisenButton", "wait 1" };

    /// <summary>
    /// Read fresh on each use, so it always gives the TaisenPanelView of the Ikusei scene currently
    /// loaded.
    /// </summary>
    static TaisenPanelView Panel { get { return IkuseiUIManager.Instance.TaisenPanelView; } }

    /// <summary>
    /// Up to 200 rounds, each a simulated second followed by a click to close any window. The
    /// assert then reports which scene was reached if the target never came.
    /// </summary>
    static void UntilScene(string scene)
    {
        for (int i = 0; i < 200 && Game.SceneName != scene; i++) Game.Do("wait 1", "click");
        Assert.Equal(scene, Game.SceneName);
    }

    /// <summary>
    /// The send happens only once, and the sendServerDataBoolInt flag is what stops later raises
    /// from sending again.
    /// </summary>
    [Fact]
    public void FirstFinishedRaiseSendsThePlayerOnce()
    {
        Game.Start();
        var s = Game.Save;
        s.titleDouiBoolInt = 1;
        s.userId = "me0000000000";
        s.userName = "タロウ";
        s.isTraining = true;
        s.userRankPoint = 7;
        s.win = 2;
        s.lose = 1;
        // The raise is set up as already finished, so StartButton leads straight into its result
        // and the first send.
        s.successData.MonsterData = new MonsterData(3);
        s.successData.Season = (Section)4;
        s.successData.IsVisitorEventCheck = true;   // no visitor today
        s.Save();
        Game.Do("button StartButton", "wait 2");
        Talk();

        // The flag changes from 0 to 1 after the record is posted.
        Assert.Equal(1, Game.Save.sendServerDataBoolInt);
        ServerData r = Record("me0000000000");
        Assert.Equal("タロウ", r.name);
        // userRank is the hero's level, sent as text.
        Assert.Equal(Game.Save.heroData.CalcHeroLevel().ToString(), r.userRank);
        // Crystal is never set in this test, so "30" is the fresh save's starting amount.
        Assert.Equal(("7", "30", "2", "1"), (r.userRankPoint, r.crystal, r.win, r.lose));
        // myMonsterList was empty, so index 0 is the monster this raise just added.
        Assert.Equal(new StringConverter().MonsterdataToString(Game.Save.myMonsterList[0]), r.monsterData);
        Assert.Equal("", string.Join("\n", Game.Errors));

        // remembered across a restart: the next finished raise sends nothing new
        Game.Use(UnityEngine.Engine.DataPath);
        Game.Save.userName = "ジロウ";
        Game.Save.isTraining = true;
        Game.Save.successData.MonsterData = new MonsterData(0);
        Game.Save.successData.Season = (Section)4;
        Game.Save.successData.IsVisitorEventCheck = true;
        Game.Save.Save();
        Game.Load("Title");
        Game.Do("button StartButton", "wait 2");
        Talk();
        // A count of 2 proves the second raise did finish. The unchanged name proves nothing was
        // posted for it.
        Assert.Equal(2, Game.Save.myMonsterList.Count);
        Assert.Equal("タロウ", Record("me0000000000").name);
    }

    [Fact]
    public void TestManagerButtonsSendANewRecordAndAnUpdate()
    {
        Player(points: 12);
        // NewButton creates the record and PushButton later overwrites it with the changed crystal
        // and win values.
        Game.Do("button NewButton");
        ServerData r = Record("me0000000000");
        Assert.Equal(("12", "30"), (r.userRankPoint, r.crystal));
        Assert.Equal(new StringConverter().MonsterdataToString(Game.Save.myMonsterList[0]), r.monsterData);

        Game.Save.crystal = 5;
        Game.Save.win = 4;
        Game.Do("button PushButton");
        r = Record("me0000000000");
        Assert.Equal(("5", "4"), (r.crystal, r.win));
        // A single ranking row proves that PushButton replaced the record instead of adding a
        // second one.
        Assert.Single(JsonMapper.ToObject<ServerData[]>(GameServer.Handle(Server + "rankingdata_get.php", null).Text));
    }

    [Fact]
    public void RankedBattleFindsOpponentsBuysATicketFightsAndPostsTheResult()
    {
        Player(points: 50);
        // The player has 50 points, so the window reaches 150. "far" at 151 is out. Of a 140, b
        // 100, c 60 and d 0, the three highest are taken, so d is left out.
        Opponent("a", 140); Opponent("b", 100); Opponent("c", 60); Opponent("d", 0); Opponent("far", 151);
        Game.Do(Taisen);

        Assert.True(Panel.gameObject.activeSelf);
        Assert.Equal("ランク: 50  0戦0勝0敗", Panel.PlayerStatusText.text);
        // the player first, then the highest opponents up to 100 points above (never "far")
        Assert.Equal(new[] { 2, 1, 1, 1 }, BattleData.Instance.monsterList.Select(m => m.MonsterNumber));   // read back from the sent text
        Assert.Equal(new[] { "タロウ", "a", "b", "c" }, Panel.MonsterStatusSets.Select(m => ((Text)Scenes.Get(m, "userName")).text));
        // An opponent's row shows their points, here a's 140.
        Assert.Equal("R: 140", ((Text)Scenes.Get(Panel.MonsterStatusSets[1], "userRank")).text);
        Assert.True(BattleData.Instance.monsterList[0].IsMyMonster);

        // no ticket: the ticket panel; a crystal buys three
        Game.Do("button TaisenPanelView/taisenButton");
        // With no ticket, the battle button only opens the buy panel, and the scene stays Ikusei.
        Assert.True(Panel.BuyPanel.activeSelf);
        Assert.Equal("Ikusei", Game.SceneName);
        Game.Do("button buyButton", "wait 1", "click", "click");
        // One crystal is spent and three tickets are gained: crystal 30 to 29, tickets 0 to 3.
        Assert.Equal((29, 3), (Game.Save.crystal, Game.Save.pvpTicket));
        Assert.False(Panel.BuyPanel.activeSelf);

        Game.Do("button TaisenPanelView/taisenButton", "wait 2");
        Assert.Equal("Battle", Game.SceneName);
        // Starting the fight spends one ticket: 3 to 2.
        Assert.Equal(2, Game.Save.pvpTicket);
        UntilScene("Ikusei");
        // Clicks through the result windows so that the settlement and the post can finish.
        for (int i = 0; i < 4; i++) Game.Do("wait 1", "click");

        var s = Game.Save;
        int rank = s.successData.Ranking;
        Assert.InRange(rank, 1, 4);
        Assert.False(s.successData.IsPVP);
        // Only first place counts as a win; any other place is a loss.
        Assert.Equal((rank == 1 ? 1 : 0, rank == 1 ? 0 : 1), (s.win, s.lose));
        // The table is indexed by place, and index 0 is unused. From 50 points: place 1 gives 52
        // (+2), place 2 gives 51 (+1), place 3 gives 49 (−1), place 4 gives 48 (−2).
        Assert.Equal(new[] { 0, 52, 51, 49, 48 }[rank], s.userRankPoint);
        ServerData r = Record("me0000000000");
        Assert.Equal((s.userRankPoint.ToString(), s.win.ToString()), (r.userRankPoint, r.win));
        Assert.Equal("", string.Join("\n", Game.Errors));
    }

    [Fact]
    public void BattleResultMovesPointsNeverBelowOneAndLeftBattleIsADisconnectLoss()
    {
        Player(points: 1);
        // rank → (points from 1, win, lose); rank 0 = left without a result
        var cases = new[] { (0, 1, 0, 1), (1, 3, 1, 0), (2, 2, 0, 1), (3, 1, 0, 1), (4, 1, 0, 1) };
        // Each case starts from 1 point. Place 1 gives 3 and place 2 gives 2. Places 3 and 4 would
        // give 0 and −1 but are held at 1. Place 0 is a loss that also stays at 1.
        foreach (var (rank, points, win, lose) in cases)
        {
            var s = Game.Save;
            (s.userRankPoint, s.win, s.lose) = (1, 0, 0);
            // PVPEnd settles a result only while IsPVP is set. Calling it directly checks the
            // scoring without playing a battle.
            s.successData.IsPVP = true;
            s.successData.Ranking = rank;
            new TaisenManeger().PVPEnd();
            // Gives the post time to reach the server before the record is read back.
            Game.Do("wait 1");
            Assert.Equal((points, win, lose), (s.userRankPoint, s.win, s.lose));
            Assert.False(s.successData.IsPVP);
            Assert.Equal(points.ToString(), Record("me0000000000").userRankPoint);
            if (rank == 0) Assert.Contains("敗北扱い", Game.Screen());
            if (rank == 1) Assert.Contains("対戦勝利おめでとうございます", Game.Screen());
            // Closes the result window, so the screen checks in the next case see only that case's
            // message.
            Talk();
        }

        // a battle left for good (the game quit in the Battle scene) is settled on the next start
        Opponent("a", 10);
        Game.Save.pvpTicket = 1;
        Game.Do(Taisen);
        // Uses the single ticket, 1 to 0, and enters Battle. The restart below then happens while
        // still inside the fight.
        Game.Do("button TaisenPanelView/taisenButton", "wait 2");
        Assert.Equal("Battle", Game.SceneName);
        string data = UnityEngine.Engine.DataPath;
        Game.Use(data);
        Game.Load("Title");
        Game.Do("button StartButton", "wait 3");
        // The loop ended with lose at 1, and this unsettled battle adds a second loss. The points
        // stay at the floor of 1.
        Assert.Equal((0, 2, 1), (Game.Save.pvpTicket, Game.Save.lose, Game.Save.userRankPoint));
        Assert.Contains("敗北扱い", Game.Screen());
    }

    [Fact]
    public void RankedBattleIsBlockedOrLimitedAndClosingClearsTheFetchedData()
    {
        Player(crystal: 0);
        // the monster in training is shown (the button stays from a stored monster's panel)
        Game.Do("button listButton", "button MonsterBoxContent(Clone)", "button monsterStatusCloseButton", "button monsterStatusButton",
            "button monsterPanelBG/taisenButton", "wait 2");
        Assert.Contains("育成中のモンスターでは対戦できません。", Game.Screen());
        Assert.False(Panel.gameObject.activeSelf);
        Talk();
        Game.Do("button monsterStatusCloseButton");

        // after the season
        Game.Save.successData.Season = (Section)4;
        Game.Do(Taisen);
        Game.Do("wait 1");
        Assert.Contains("現在は対戦できません。", Game.Screen());
        Assert.False(Panel.gameObject.activeSelf);
        // Puts the season back, so the later Taisen steps open the panel.
        Game.Save.successData.Season = Section.Trainning1;
        Talk();

        // no server: only the player is listed; no crystal: the ticket can't be bought
        Opponent("a", 10);
        GameServer.Offline = true;
        // The finally turns the server back on even if Game.Do throws, so later steps and tests
        // still reach it.
        try { Game.Do(Taisen); }
        finally { GameServer.Offline = false; }
        Assert.True(Panel.gameObject.activeSelf);
        // Opponent "a" exists on the server, so a single entry shows the panel got no answer and
        // listed only the player.
        Assert.Single(BattleData.Instance.monsterList);
        Game.Do("button TaisenPanelView/taisenButton");
        Assert.True(Panel.BuyPanel.activeSelf);
        // With 0 crystals, the buy panel opens but its button cannot be pressed.
        Assert.False(Panel.BuyButton.interactable);

        Game.Do("button ticketCloseButton", "button closeButton");
        Assert.False(Panel.gameObject.activeSelf);
        // Closing the panel empties BattleData.Instance.monsterList, so the next opening fetches
        // afresh.
        Assert.Empty(BattleData.Instance.monsterList);
        Assert.Equal("", string.Join("\n", Game.Errors));
    }

    [Fact]
    public void RankingListsEveryRecordWithThePlayersPlaceAndHighlight()
    {
        Player(points: 30);
        Game.Do("button NewButton");
        // Posts o0 to o8 with 0 to 80 points, next to the player's 30.
        for (int i = 0; i < 9; i++) Opponent("o" + i, 10 * i);
        // no server: the panel opens empty, and the next opening asks again
        GameServer.Offline = true;
        try { Game.Do("button RankingButton", "wait 1"); }
        finally { GameServer.Offline = false; }
        var panel = Game.Find<RankingPanel>();
        Assert.NotNull(panel);
        // With the server offline the pooled rows exist, but none of them is switched on.
        Assert.DoesNotContain(panel.contentParent.Cast<Transform>(), t => t.gameObject.activeSelf);
        Game.Do("button rankingCloseButton", "button RankingButton", "wait 1");

        // Five opponents, o4 to o8 with 40 to 80 points, rank above the player's 30, so the player
        // is sixth.
        Assert.Equal("ランク 30  6 位", panel.playerStatusText.text);
        var entries = panel.contentParent.Cast<Transform>().Select(t => t.GetComponent<RankingContent>()).ToList();
        // Ten rows: nine opponents and the player. Row 10 exists but stays off, so the pool has
        // more rows than records.
        Assert.Equal(10, entries.Count(e => e.gameObject.activeSelf));
        Assert.False(entries[10].gameObject.activeSelf);
        string Txt(int i, string f) => ((Text)Scenes.Get(entries[i], f)).text;
        Assert.Equal(("1位", "o8", "80"), (Txt(0, "jyuniText"), Txt(0, "nameText"), Txt(0, "rankText")));
        Assert.Equal(("6位", "タロウ"), (Txt(5, "jyuniText"), Txt(5, "nameText")));
        // Only the player's row gets the red tint; the others stay white.
        Assert.Equal((Color)new Color32(255, 50, 50, 255), entries[5].GetComponent<Image>().color);
        Assert.Equal((Color)new Color32(255, 255, 255, 255), entries[4].GetComponent<Image>().color);
        // The content height is 47 per shown row plus 5: 10 × 47 + 5 = 475.
        Assert.Equal(47 * 10 + 5, panel.contentParent.GetComponent<RectTransform>().sizeDelta.y);

        // fetched once: a later opening shows the same list
        Opponent("late", 500);
        // "late" has 500 points but does not appear at the top: the list fetched on the earlier
        // opening is reused.
        Game.Do("button rankingCloseButton", "button RankingButton", "wait 1");
        Assert.Equal(("1位", "o8"), (Txt(0, "jyuniText"), Txt(0, "nameText")));
        Assert.Equal("", string.Join("\n", Game.Errors));
    }
}

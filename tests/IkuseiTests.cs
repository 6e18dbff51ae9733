// Raising (Ikusei scene): its jobs through the host's commands, then the rules they rest on.
using System.Linq;
using Model;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class IkuseiTests
{
    // from a fresh install through the hunt's first egg into Ikusei, as the README types it
    static string ToIkusei(ItemMaster paid = null)
    {
        return Game.ToIkusei(() => { if (paid != null) Game.Save.haveKakinItemList.Add(paid); });
    }

    // quit and start again on the same data: Title, Start resumes the raise
    static void Resume(string data)
    {
        // Save is called before Use because Use clears the SaveData singleton, so the restarted
        // game reads the save back from PlayerPrefs; in the other order, the values a test set
        // just before resuming would be lost.
        Game.Save.Save();
        Game.Use(data);
        Game.Load("Title");
        Game.Do("button StartButton", "wait 3");
        Assert.Equal("Ikusei", Game.SceneName);
    }

    // the end panel's button (StatusPanelView.Button, labelled by EndButtonDisp)
    static void PressEndButton()
    {
        // Checks the button's label before pressing it, so the test fails on the wrong panel state
        // rather than pressing some other button of the status panel.
        var end = Ui.MonsterBoxView.MonsterPanelBG.GetComponent<StatusPanelView>().Button;
        Assert.Equal("終了", end.GetComponentInChildren<Text>().text);
        Game.Do("button " + end.name, "wait 3");
    }

    /// <summary>
    /// The screen is checked before each click, so this returns true without clicking when the text
    /// is already shown; after n clicks it checks once more and returns false only if the text
    /// never appeared.
    /// </summary>
    static bool ClickUntil(string text, int n = 12)
    {
        for (int i = 0; i < n; i++) { if (Game.Screen().Contains(text)) return true; Game.Do("click"); }
        return Game.Screen().Contains(text);
    }

    static SuccessData Sd => Game.Save.successData;
    static IkuseiUIManager Ui => IkuseiUIManager.Instance;
    static bool On(string name) => Commands.FindObject(name).GetComponent<Button>().interactable;
    /// <summary>
    /// Loads a fresh table on every call and picks the item by its position in All, so the same n
    /// always gives the same item.
    /// </summary>
    static ItemMaster Item(int n) { var t = new ItemDataTable(); t.Load(); return t.All[n]; }

    [Fact]
    public void StartingARaiseMovesPaidItemsOnceShowsTheScreenAndTutorialAndResumeKeepsMonsterAndList()
    {
        // Item 5 is put in the paid list before the egg hatches, so starting the raise must move
        // it into the raise's own item list, leaving the paid list empty.
        string data = ToIkusei(Item(5));
        Assert.Equal("魔光のしずく", Sd.HaveItemIDList.Single().ItemName);
        Assert.Empty(Game.Save.haveKakinItemList);
        // Seven trainings make up the list; the training panel's seven rows in the next test come
        // from it.
        Assert.Equal(7, Sd.MyTrainingList.Count);
        Assert.Equal(Sd.MonsterData.Pass, Ui.MonsterGameObj.GetComponent<SpriteRenderer>().sprite.name);
        string screen = Game.Screen();
        foreach (var t in new[] { "MoneyText: 0G", "WeekText: 第1期 1週目", "DayOfTheWeek: 月", "ConditionText: 普通" })
            Assert.Contains(t, screen);
        Assert.Equal(100, Ui.HpVer.value);
        Assert.Contains("ミーナ: ふぅ～。タマゴ探し", screen);
        // At this tutorial step, the training button is enabled and the rest, outing, item and
        // shop buttons stay disabled.
        Assert.True(On("ButtonTest"));
        Assert.False(On("Rest") || On("GoOut") || On("Item") || On("Shop"));

        string name = Sd.MonsterData.Name;
        // A second paid item added now must stay in the paid list after resuming, because the move
        // runs once per raise and not on each start.
        Game.Save.haveKakinItemList.Add(Item(6));
        Resume(data);
        Assert.Equal(name, Sd.MonsterData.Name);
        Assert.Equal(7, Sd.MyTrainingList.Count);
        Assert.Single(Sd.HaveItemIDList);          // moved once per raise only
        Assert.Single(Game.Save.haveKakinItemList);
        Assert.Empty(Game.Errors);
    }

    [Fact]
    public void TrainingListsSevenSelectShowsRatesStartRaisesStatResultWindowThenNextDay()
    {
        ToIkusei();
        // Eight clicks page through the tutorial dialogue until the training button can be used.
        Game.Clicks(8);
        Game.Do("button ButtonTest");
        var rows = Ui.TrainingPanelView.RectContent.transform.Cast<Transform>().ToList();
        Assert.Equal(7, rows.Count);
        // Row 1 is the training for which 184 checks a rise in Atk. Stamina is still full here, so
        // its failure rate shows 0 percent.
        Assert.Equal("失敗率0%", rows[1].Find("FailedRate").GetComponent<Text>().text);
        Assert.Equal(Sd.MonsterData.Atk + "/999", rows[1].Find("Status").GetComponent<Text>().text);
        // Start stays disabled until a row is selected.
        Assert.False(Ui.TrainingPanelView.StartButton.interactable);

        Game.Do("button TrainingCloseButton");
        Assert.False(Ui.TrainingPanelView.gameObject.activeSelf);
        Assert.True(On("ButtonTest"));

        Game.Do("button ButtonTest", "button ListButton(Clone) 1");   // 筋トレ
        string screen = Game.Screen();
        Assert.Contains("descriptionText: 基本的なトレーニング、モンスターの攻撃力を上昇させる。", screen);
        Assert.Contains("upText: 上昇:ATK", screen);
        Assert.Contains("downText: 減少:体力", screen);
        int atk = Sd.MonsterData.Atk;
        Game.Do("button startButton");
        Assert.True(Sd.MonsterData.Atk > atk);
        // One training costs 20 stamina: 100 drops to 80.
        Assert.Equal(80, Sd.Stamina);
        Assert.False(Ui.MonsterTapF);
        // the clip ends with IkuseiMonster.AnimationEnd: "成功" pops letter by letter (0.5 s apart, 1.5 s each) and
        // goes after the last; the result window opens
        float popped = 0;
        // Runs frames until the first TipText appears, notes the time, then keeps going until none
        // is left, stopping after 150 frames in any case.
        for (int i = 0; i < 150 && (popped == 0 || Game.Find<TipText>() != null); i++)
        {
            if (popped == 0 && Game.Find<TipText>() != null) popped = Time.time;
            UnityEngine.Engine.Frame();
        }
        // With two letters, the second pops 0.5 s after the first and lasts 1.5 s, so all are gone
        // about 2.0 s after the first appeared.
        Assert.InRange(Time.time - popped, 1.9f, 2.1f);
        Assert.Contains("攻撃力が" + (Sd.MonsterData.Atk - atk) + "上がった。", string.Join("", IkuseiDataManager.Instance.TrainingResultText));
        Assert.Contains("[window] " + Sd.MonsterData.Name + "は攻撃力", Game.Screen());
        // Six clicks page through the result window; the day then moves from Monday (0) to Tuesday
        // (1).
        Game.Clicks(6);
        Game.Do("wait 1");
        Assert.Equal(1, Sd.DayOfTheWeek);
        Assert.Contains("DayOfTheWeek: 火", Game.Screen());
        Assert.True(Ui.MonsterTapF);
        Assert.True(On("Rest"));   // the tutorial's next step
        Assert.Empty(Game.Errors);
    }

    [Fact]
    public void TrainingFailsAtZeroStaminaLoweringConditionAndTrust()
    {
        string data = ToIkusei();
        // Stamina and trust are set before Resume so the saved values are the ones the restarted
        // game loads.
        Sd.Stamina = 0; Sd.Trust = 10;
        Resume(data);
        Game.Clicks(8);
        int atk = Sd.MonsterData.Atk;
        Game.Do("button ButtonTest", "button ListButton(Clone) 1");
        // At zero stamina the rate is 100 percent, so the training is sure to fail.
        Assert.Contains("errorText: 失敗率100%", Game.Screen());
        Game.Do("button startButton", "wait 3");
        Assert.False(IkuseiDataManager.Instance.TrainingResult);
        Assert.Equal(atk, Sd.MonsterData.Atk);
        Assert.Equal(0, Sd.Stamina);
        // A failure lowers the condition by a step and halves trust here, 10 to 5; the day still
        // advances.
        Assert.Equal(Condition.不調, Sd.Condition);
        Assert.Equal(5, Sd.Trust);
        Assert.Contains("の練習は失敗した。", Game.Screen());
        Assert.Equal(1, Sd.DayOfTheWeek);
    }

    [Fact]
    public void RestRecoversByTheRollUpToTheMaximumAndNoGivesTheButtonsBack()
    {
        string data = ToIkusei();
        // Day 1 with 10 stamina, so the rest roll can be read from the result: 40, 60 or 80 means
        // a gain of 30, 50 or 70.
        Sd.DayOfTheWeek = 1; Sd.Stamina = 10;
        Resume(data);
        Game.Clicks(10);
        Game.Do("button Rest", "wait 3");
        Assert.Contains("一日休んでモンスターの体力を回復させますか？", Game.Screen());
        Assert.False(On("Rest"));
        // Cancelling gives the menu buttons back and does not use up the day.
        Game.Do("button cancelButton");
        Assert.True(On("Rest"));
        Assert.Equal(1, Sd.DayOfTheWeek);

        Game.Do("button Rest", "wait 3", "button confirmButton");
        Assert.Contains(Sd.Stamina, new float[] { 40, 60, 80 });
        // Ending at 40 leaves the condition at normal; 60 or 80 raises it.
        Assert.Equal(Sd.Stamina == 40 ? Condition.普通 : Condition.好調, Sd.Condition);
        Assert.Equal(2, Sd.DayOfTheWeek);
        Game.Clicks(12);
        Assert.True(On("GoOut"));   // next day began: the tutorial asks for an outing

        // At 90 any of the rolls passes the maximum, so stamina is capped at 100. The menu call
        // skips the tutorial's button gating.
        Sd.Stamina = 90;
        Game.Do("call ButtonTapManager.MenuButton 休養", "wait 3", "button confirmButton");
        Assert.Equal(100, Sd.Stamina);
        Assert.Empty(Game.Errors);
    }

    [Fact]
    public void OutingAdvancesTheDaySavesBackReturnsAndTheTappedAreaLoadsItsEvent()
    {
        string data = ToIkusei();
        // Day 2 is the tutorial step at which the outing button is enabled.
        Sd.DayOfTheWeek = 2;
        Resume(data);
        Game.Clicks(12);
        Game.Do("button GoOut", "wait 3");
        Assert.Contains("一日使用して外に出ますか？", Game.Screen());
        Game.Do("button confirmButton", "wait 3");
        Assert.Equal("NewAreaSelect", Game.SceneName);
        Assert.Equal(3, Sd.DayOfTheWeek);
        // The JSON in PlayerPrefs already holds day 3 when the area scene is active, so the save
        // happens before the scene changes.
        Assert.Contains("\"DayOfTheWeek\":3", PlayerPrefs.GetString("SaveData"));   // saved before leaving
        // Next stays disabled until an area is tapped.
        Assert.False(On("nextButton"));
        Game.Do("button BackButton", "wait 3");
        Assert.Equal("Ikusei", Game.SceneName);

        Game.Clicks(6);
        // The tap at (-2, 0) selects the area whose name the next line expects; going on from it
        // loads the Event scene with event 1.
        Game.Do("button GoOut", "wait 3", "button confirmButton", "wait 3", "tap -2 0");   // 港町
        Assert.Contains("text: 港町", Game.Screen());
        Game.Do("button nextButton", "wait 3");
        Assert.Equal("Event", Game.SceneName);
        Assert.Equal(1, Game.Save.successData.EventID);
    }

    [Fact]
    public void TappingTheMonsterSendsHeartsSaysTheWishAndRaisesTrustOnceADay()
    {
        ToIkusei();
        Game.Clicks(8);
        // On a new raise's first day, taps on the monster are off, so trust stays 0.
        Game.Do("button MonsterButton");   // blocked: a new raise's first day starts with taps off
        Assert.Equal(0, Sd.Trust);
        // Sets day 1 and reruns the end of a training display, which turns taps back on for the
        // test.
        Sd.DayOfTheWeek = 1;
        Game.Do("call ButtonTapManager.TrainingDispEnd");
        Game.Clicks(12);
        Game.Do("button MonsterButton");
        // A tap spawns four hearts, which are gone again three seconds later.
        Assert.Equal(4, Commands.AllObjects().Count(g => g.name == "Heart(Clone)"));
        Assert.Contains(Sd.MonsterData.Name + "は" + Sd.MonsterDemand.trainingName + "トレーニングをやりたがっている。",
            Game.Do("wait 3", "show"));
        Assert.Equal(0, Commands.AllObjects().Count(g => g.name == "Heart(Clone)"));
        Game.Do("button MonsterButton");
        // The second tap raises trust by one and brings EmoteCnt to 2; with MonsterTapF cleared, a
        // third tap changes nothing.
        Assert.Equal(1, Sd.Trust);
        Assert.Equal(2, Sd.EmoteCnt);
        Ui.MonsterTapF = false;
        Game.Do("button MonsterButton");
        Assert.Equal(2, Sd.EmoteCnt);
    }

    [Fact]
    public void DayPastSixStartsAWeekAndAfterWeekTwoASeasonDaySixOpensTheTournament()
    {
        string data = ToIkusei();
        // Day 7 of week 1 wraps to day 0 of week 2 in the same season when the day starts on
        // resume.
        Sd.DayOfTheWeek = 7; Sd.Week = 1; Sd.Season = Section.Trainning1;
        Resume(data);
        Assert.Equal((0, 2, Section.Trainning1), (Sd.DayOfTheWeek, Sd.Week, Sd.Season));
        Assert.Contains("WeekText: 第2期 2週目", Game.Screen());

        Sd.DayOfTheWeek = 7;
        // A second wrap past week 2 starts week 1 of the next season.
        IkuseiManager.Instance.DayStartTaiming();
        Assert.Equal((0, 1, Section.Trainning2), (Sd.DayOfTheWeek, Sd.Week, Sd.Season));

        // Resting from day 5 moves to day 6, the tournament day; the tournament panel opens only
        // after three more clicks past the announcement.
        Sd.DayOfTheWeek = 5; Sd.IsVisitorEventCheck = true;
        Game.Do("call ButtonTapManager.MenuButton 休養", "wait 3", "button confirmButton");
        Assert.True(ClickUntil("今日は週に一度のモンスター大会の日ですね！"));
        Assert.False(Ui.TournamentPanal.activeSelf);
        Game.Clicks(3);
        Assert.True(Ui.TournamentPanal.activeSelf);
        Assert.Empty(Game.Errors);
    }

    [Fact]
    public void AfterTheLastSeasonTheMonsterIsStoredShownAndTheEndButtonReturnsToTamago()
    {
        string data = ToIkusei(Item(5));
        // Item 0 is put straight into the raise's item list, so it does not count as paid; when
        // the raise ends, only item 5 goes back to the paid list.
        Sd.HaveItemIDList.Add(Item(0));
        // The last season's week 2, day 7: the day start on resume ends the raise, stores the
        // monster, sets the server flag to 1 and counts the monster for the hero.
        Sd.Season = Section.Trainning3; Sd.Week = 2; Sd.DayOfTheWeek = 7;
        string name = Sd.MonsterData.Name;
        Resume(data);
        Assert.Contains("ミーナ: お疲れ様です！", Game.Screen());
        Game.Clicks(10);
        Assert.Equal(name, Game.Save.myMonsterList.Single().Name);
        Assert.Contains("myMonsterName: " + name, Game.Screen());
        Assert.False(Game.Save.isTraining);
        Assert.Equal(1, Game.Save.heroData.totalMonsterCount);
        Assert.Equal(new[] { "魔光のしずく" }, Game.Save.haveKakinItemList.Select(i => i.ItemName));
        Assert.Equal(1, Game.Save.sendServerDataBoolInt);
        PressEndButton();
        Assert.Equal("Tamago", Game.SceneName);
        Assert.Empty(Game.Errors);
    }

    [Fact]
    public void GivingUpAsksAndYesKeepsOnlyPaidItemsAndReturnsToTamagoNoRestoresTheBgm()
    {
        ToIkusei();
        Game.Clicks(8);
        // Of the two items added, only the one asserted at the end survives giving up; the raise's
        // own list does not.
        Sd.HaveItemIDList.AddRange(new[] { Item(0), Item(7) });
        Game.Do("button monsterStatusButton", "button deleteButton", "wait 5");
        Assert.Contains("この子、ダメでしたか", Game.Screen());
        var bgm = Commands.FindObject("SoundManager").GetComponents<AudioSource>().First();
        // The bgm clip is cleared while the confirmation shows; cancelling plays the bgm again and
        // keeps the raise going.
        Assert.Null(bgm.clip);
        Game.Do("button cancelButton");
        Assert.True(bgm.isPlaying);
        Assert.True(Game.Save.isTraining);

        Game.Do("button deleteButton", "wait 5", "button confirmButton", "wait 3");
        Assert.Equal("Tamago", Game.SceneName);
        Assert.False(Game.Save.isTraining);
        Assert.Empty(Game.Save.myMonsterList);
        Assert.Equal(new[] { "天才の書" }, Game.Save.haveKakinItemList.Select(i => i.ItemName));
    }

    [Fact]
    public void TitleBackDebugMonsterDebugModeAndTournamentToggle()
    {
        string data = ToIkusei();
        Game.Clicks(8);
        Game.Do("button TournamentButton");
        Assert.True(Ui.TournamentPanal.activeSelf);
        Game.Do("button TournamentButton");
        Assert.False(Ui.TournamentPanal.activeSelf);

        // With room for one monster in the box, only one of the two debug presses stores a
        // monster, at 999 Atk.
        Game.Save.heroData.boxAmount = 1;
        Game.Do("button DebugButton", "button DebugButton");
        Assert.Equal(999, Game.Save.myMonsterList.Single().Atk);   // only while the box has room
        Game.Save.myMonsterList.Clear();

        Game.Do("button DebugModeButton");
        // In debug mode, week 2 day 7 of the first season is enough for the next day start to end
        // the raise.
        Sd.Week = 2; Sd.DayOfTheWeek = 7;
        Game.Do("button TitleBackButton");
        Assert.Equal("Title", Game.SceneName);
        Resume(data);
        Game.Clicks(10);
        Assert.Single(Game.Save.myMonsterList);   // debug mode: the raise ends after the first season
        Assert.False(Game.Save.isTraining);
        PressEndButton();
    }

    // ---- the rules the jobs rest on ----

    [Fact]
    public void FailureRateFollowsStaminaBandsTrainingAndConditionAndConditionStaysInBounds()
    {
        ToIkusei();
        var tm = new TrainingManager();
        float Rate(float stamina, float max, int no, Condition c) { Sd.Stamina = stamina; Sd.MaxStamina = max; Sd.Condition = c; return tm.GetFailureRate(no); }
        // Stamina of 100 or more gives zero, even with a maximum of 150 and the worst condition.
        Assert.Equal(0f, Rate(100, 150, 1, Condition.絶不調));      // 100 or more never fails
        Assert.Equal(1f, Rate(0, 100, 4, Condition.絶好調));        // none left always fails
        Assert.True(tm.FailureCheck(1));
        // 20/100 = 0.2, below 0.3, so 1 - 0.2 = 0.8.
        Assert.Equal(0.8f, Rate(20, 100, 1, Condition.普通), 3);    // below 0.3: 1 - ratio
        // 40/100 = 0.4, below 0.55, so (1 - 0.4) / 1.5 = 0.4; training 4 halves this to 0.2, and
        // the worst condition raises it by a quarter to 0.5.
        Assert.Equal(0.4f, Rate(40, 100, 1, Condition.普通), 3);    // below 0.55: (1 - ratio) / 1.5
        Assert.Equal(0.2f, Rate(40, 100, 4, Condition.普通), 3);    // 勉強 halves it
        Assert.Equal(0.5f, Rate(40, 100, 1, Condition.絶不調), 3);
        // 60/100 leaves (1 - 0.6) / 6, about 0.067, and the best condition scales it by 0.75 to
        // 0.05.
        Assert.Equal(0.4f / 6 * 0.75f, Rate(60, 100, 1, Condition.絶好調), 3);
        // 10/100 gives 0.9; 0.9 × 1.25 = 1.125, capped at 1.
        Assert.Equal(1f, Rate(10, 100, 1, Condition.絶不調));       // capped at 1

        Sd.Condition = Condition.好調;
        // Condition moves in steps and is held at both ends: up from the best or down from the
        // worst stays put.
        ConditionManager.Instance.ConditionUp(2);
        Assert.Equal(Condition.絶好調, Sd.Condition);
        ConditionManager.Instance.ConditionUp(1);
        Assert.Equal(Condition.絶好調, Sd.Condition);
        Assert.Equal("絶好調", Ui.ConditionText.text);
        ConditionManager.Instance.ConditionDown(3);
        Assert.Equal(Condition.不調, Sd.Condition);
        ConditionManager.Instance.ConditionDown(3);
        Assert.Equal(Condition.絶不調, Sd.Condition);
    }

    [Fact]
    public void StatGainFollowsTheFormulaWithFavouriteAndTrustBonusesAndStopsAtTheCaps()
    {
        ToIkusei();
        // Hero level 99 makes h 9.9, so the formula adds h/2 = 4.95 and 1.98 per bonus point.
        Game.Save.heroData.exp = 1000000;   // hero level 99: the bonus term counts
        float h = 9.9f;
        var cor = CSVLoader.Instance.GetMonsterCorData();
        int Gain(int seed, int trust, int demand)
        {
            Sd.Stamina = 100; Sd.Trust = trust; Sd.Condition = Condition.好調;
            Sd.MonsterDemand = Structs.trainingStructs[demand];
            int before = Sd.MonsterData.Atk;
            Random.InitState(seed);
            new TrainingManager().Training(1);
            return Sd.MonsterData.Atk - before;
        }
        int Expected(int seed, int bonus)
        {
            Random.InitState(seed);
            // The first draw is thrown away, so the next draw matches the correction roll; Gain
            // matches only if Training makes exactly one draw before that roll.
            Random.Range(0f, 1f);
            float correction = 1f * 1.2f * Random.Range(1, 1.3f);
            // For example, bonus 1 adds 4.95 + 1.98 = 6.93 before the sum is cut to an int.
            return (int)((0 + 1 + 2) * correction * cor.Atk + h / 2 + (h / 5) * bonus);
        }
        Assert.Equal(Expected(7, 1), Gain(7, 0, 0));
        // Demand 1 is the favourite: one more bonus point, and trust goes from 0 to 1.
        Assert.Equal(Expected(7, 2), Gain(7, 0, 1));   // the favourite: +1 bonus and +1 trust
        Assert.Equal(1, Sd.Trust);
        // Trust 20 plus the favourite's one is 21, over 20: bonus 3. Trust 41 without the
        // favourite also comes to 3.
        Assert.Equal(Expected(7, 3), Gain(7, 20, 1));  // 21: over 20
        Assert.Equal(Expected(7, 3), Gain(7, 41, 0));  // over 40
        Assert.Equal(80, Sd.Stamina);

        // 998 would go far past 999, so it is capped there and the message reports a gain of 1; HP
        // is likewise capped at 9999, reporting 4.
        Sd.MonsterData.Atk = 998;
        var lines = new TrainingManager().Training(1);
        Assert.Equal(999, Sd.MonsterData.Atk);
        Assert.Contains("攻撃力が1上がった。", lines[0]);
        // Stamina is set back to 100 so this HP training cannot fail.
        Sd.Stamina = 100;
        Sd.MonsterData.Hp = 9995;
        Assert.Contains("HPが4上がった。", new TrainingManager().Training(0)[0]);
        Assert.Equal(9999, Sd.MonsterData.Hp);
    }

    [Fact]
    public void TrainingCountsRaiseTheLevelEveryTenAndStopAtAThousand()
    {
        ToIkusei();
        // A count of 9 becomes 10 and raises this training's level to 2.
        Game.Save.trainingCnt[3] = 9;
        Sd.Stamina = 100;
        var lines = new TrainingManager().Training(3);
        Assert.Equal(10, Game.Save.trainingCnt[3]);
        Assert.Contains(lines, l => l.StartsWith("素早さ育生Lvのレベルが2になった。"));
        var levels = new TrainingLevelManager();
        // At 1000 the count stops: TrainingCountUp returns an empty string and the level stays at
        // 100.
        Game.Save.trainingCnt[3] = 1000;
        Assert.Equal("", levels.TrainingCountUp(3));
        Assert.Equal(1000, Game.Save.trainingCnt[3]);
        Assert.Equal(100, levels.GetTrainingLevel(3));
    }
}

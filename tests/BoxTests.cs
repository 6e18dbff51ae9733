// The monster box (list, delete, end of a raise, extension), moves, skills and player status, in the Ikusei scene.
using System.Linq;
using Model;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BoxTests
{
    /// <summary>A player in the middle of a raise (season 1, the day's visitor roll done) with `stored` raised monsters
    /// box0.. in the box, started from the title as the program does.</summary>
    static string Raising(int stored, Section season = Section.Trainning1, int pvp = 0)
    {
        // Whatever Game.Start returns is handed back; the delete test passes it to Game.Use before
        // checking the saved list.
        string data = Game.Start(null);
        var s = Game.Save;
        s.userName = "タロウ";
        s.userId = "u1";
        s.titleDouiBoolInt = 1;
        s.isTraining = true;
        // This is the ranked-battle choice, an index into the box list.
        s.pvpSelectMonsterIndex = pvp;
        s.successData.MonsterData = new MonsterData(0) { Name = "ぷち" };
        s.successData.Season = season;
        s.successData.Week = 1;
        // The visitor roll counts as done, so no visitor event interrupts the arrival.
        s.successData.IsVisitorEventCheck = true;
        // i % 8 cycles the constructor argument through 0 to 7, so box1 is built from 1, which
        // shows as No.1 below.
        for (int i = 0; i < stored; i++) s.myMonsterList.Add(new MonsterData(i % 8) { Name = "box" + i });
        s.Save();
        Game.Load("Title");
        Game.Do("button StartButton", "wait 3");
        return data;
    }

    /// <summary>
    /// Each step is one click followed by half a second of waiting.
    /// </summary>
    static void Clicks(int n) { for (int i = 0; i < n; i++) Game.Do("click", "wait 0.5"); }

    /// <summary>Clicks through the open windows (one talk of several sentences).</summary>
    static void Talk(string until = null)
    {
        // Talk stops after 20 clicks, when no window is on screen, or once the until text shows.
        for (int i = 0; i < 20 && Game.Screen().Contains("[window]") && (until == null || !Game.Screen().Contains(until)); i++) Game.Do("click", "wait 0.5");
    }

    /// <summary>
    /// The box view is read again each time from the Ikusei UI manager's current instance.
    /// </summary>
    static MonsterBoxView Box { get { return IkuseiUIManager.Instance.MonsterBoxView; } }

    static bool Shown(GameObject go) { return go.activeInHierarchy; }

    [Fact]
    public void BoxListShowsTheStoredMonstersTheirStatsAndTheMonsterInTraining()
    {
        Raising(2, pvp: 1);
        Game.Do("button listButton");
        string list = Game.Screen();
        // The count reads 2 stored out of the default capacity of 5.
        Assert.Contains("addMonsterBoxButton \"2/5\"", list);
        Assert.Contains("MonsterBoxContent(Clone) \"box0\"", list);
        Assert.Contains("MonsterBoxContent(Clone) \"box1\" 対戦", list);   // the ranked-battle mark on index 1 only
        Assert.DoesNotContain("\"box0\" 対戦", list);

        // The trailing number picks the clone at that index, here box1.
        Game.Do("button MonsterBoxContent(Clone) 1");
        string one = Game.Screen();
        Assert.Contains("myMonsterName: box1", one);
        // box1 was built from 1 and shows as No.1, with rank G.
        Assert.Contains("monsterName: No.1 植物系/草属性/はっぱまる", one);
        Assert.Contains("monsterStatusText0: HP " + Game.Save.myMonsterList[1].Hp, one);
        Assert.Contains("rankText: G", one);
        // A stored monster's status has no EXP line; only the end-of-raise panel shows one.
        Assert.DoesNotContain("EXP", one);

        Game.Do("button monsterStatusCloseButton", "button monstersPanelCloseButton");
        Assert.False(Shown(Box.gameObject));

        // monsterStatusButton shows the monster in training, not a stored one.
        Game.Do("button monsterStatusButton");
        Assert.Contains("myMonsterName: ぷち", Game.Screen());
        Game.Do("button monsterStatusCloseButton");
        Assert.False(Shown(Box.gameObject));
        Assert.Empty(Game.Errors);
    }

    [Fact]
    public void EmptyBoxSaysSoAndClosesWithTheMessageAndAMonsterAddedLaterIsListedAsItIs()
    {
        Raising(1);
        // Deleting the only stored monster empties the box. The deletion message is followed by
        // the empty-box message, and closing that message closes the box.
        Game.Do("button listButton", "button MonsterBoxContent(Clone) 0", "button deleteButton", "button deleteYesButton", "wait 2");
        Clicks(1);
        Game.Do("wait 1");
        Assert.Contains("[window] 育成済みのモンスターがいません。", Game.Screen());
        Clicks(1);
        Assert.False(Shown(Box.gameObject));
        Assert.False(Shown(Box.MonstersPanelBG));

        // The list reopened after DebugButton must show an entry again, but not the deleted box0.
        Game.Do("button DebugButton", "button listButton");
        Assert.Contains("MonsterBoxContent(Clone)", Game.Screen());
        Assert.DoesNotContain("box0", Game.Screen());   // the new monster's entry, not the deleted one's
    }

    [Fact]
    public void DeletingAStoredMonsterAsksRemovesItKeepsTheRankedChoiceAndSaves()
    {
        // pvp 2 points at box2, so deleting box1 ahead of it must move the choice down to 1.
        string data = Raising(3, pvp: 2);
        Game.Do("button listButton", "button MonsterBoxContent(Clone) 1", "button deleteButton");
        Assert.Contains("deletePanel/deleteYesButton", Game.Screen());
        // Answering no keeps all three monsters and closes the question.
        Game.Do("button deleteNoButton");
        Assert.False(Shown(Box.DeletePanel));
        Assert.Equal(3, Game.Save.myMonsterList.Count);

        Game.Do("button deleteButton", "button deleteYesButton", "wait 2");
        Assert.Contains("[window] box1を処分しました。", Game.Screen());
        Clicks(1);
        string list = Game.Screen();
        Assert.Contains("addMonsterBoxButton \"2/5\"", list);
        Assert.Contains("\"box2\" 対戦", list);   // box2 moved from index 2 to 1 and keeps the mark
        Assert.DoesNotContain("box1", list);

        // Reading the data back shows that the deletion and the moved choice were saved.
        Game.Use(data);
        Assert.Equal(new[] { "box0", "box2" }, Game.Save.myMonsterList.Select(m => m.Name));
        Assert.Equal(1, Game.Save.pvpSelectMonsterIndex);
    }

    [Theory]
    [InlineData(2, 2, -1)]   // the ranked monster itself: no choice left
    [InlineData(2, 3, 2)]    // a later one: the choice stays
    [InlineData(2, 0, 1)]    // an earlier one: the choice moves down with its monster
    public void DeleteKeepsTheRankedChoiceOnTheSameMonster(int pvp, int deleted, int after)
    {
        Raising(4, pvp: pvp);
        Game.Do("button listButton", "button MonsterBoxContent(Clone) " + deleted, "button deleteButton", "button deleteYesButton");
        Assert.Equal(after, Game.Save.pvpSelectMonsterIndex);
    }

    [Fact]
    public void EndOfARaiseStoresTheMonsterShowsItWithExpAndTheEndButtonLeavesForTheEggs()
    {
        // The season is one past Trainning3, so the raise ends on arrival; Exp is set before the
        // talk so the end panel shows 120.
        Raising(1, Section.Trainning3 + 1);
        Game.Save.successData.Exp = 120;
        Talk();
        string end = Game.Screen();
        Assert.Contains("myMonsterName: ぷち", end);
        Assert.Contains("monsterStatusText7: EXP 120", end);
        Assert.Contains("monsterStatusCloseButton \"終了\"", end);
        Assert.DoesNotContain("taisenButton", end);
        Assert.Equal(new[] { "box0", "ぷち" }, Game.Save.myMonsterList.Select(m => m.Name));
        Assert.False(Game.Save.isTraining);
        // The raised monster is stored after box0, and it is the one shown, at index 1.
        Assert.Equal(1, IkuseiDataManager.Instance.SelectMonsterNo);

        // The end button leaves for Tamago and clears the static end flag.
        Game.Do("button monsterStatusCloseButton", "wait 3");
        Assert.Equal("Tamago", Game.SceneName);
        Assert.False(MonsterBoxManager.end);
        Assert.Empty(Game.Errors);
    }

    [Fact]
    public void DeletingTheRaisedMonsterOnTheEndPanelLeavesForTheEggsWithTheBoxFlagsCleared()
    {
        Raising(1, Section.Trainning3 + 1);
        Talk();
        // Deleting on the end panel removes the raised monster itself, not box0.
        Game.Do("button deleteButton", "button deleteYesButton", "wait 2");
        Assert.Contains("[window] ぷちを処分しました。", Game.Screen());
        Talk();
        Game.Do("wait 3");
        Assert.Equal("Tamago", Game.SceneName);
        Assert.Equal(new[] { "box0" }, Game.Save.myMonsterList.Select(m => m.Name));
        // the next raise must not start inside the finished one's box view
        Assert.False(MonsterBoxManager.end);
        Assert.False(MonsterBoxManager.isMymonsterDisp);
    }

    [Fact]
    public void AFullBoxKeepsTheListOpenUntilOneIsDeletedThenTheRaiseEnds()
    {
        // Five stored monsters fill the default five places, so storing the raised one makes 6/5:
        // the close button is off, the raise is not over and IsMonsterAmountOver holds.
        Raising(5, Section.Trainning3 + 1);
        Talk("所持数");
        Game.Do("wait 2");
        string list = Game.Screen();
        Assert.Contains("addMonsterBoxButton \"6/5\"", list);
        Assert.Contains("[button, off] Canvas/IkuseiUIManager/MonsterBoxView/monstersPanelBG/monstersPanelCloseButton", list);
        Assert.Contains("モンスターの所持数が多すぎます。", list);
        Assert.True(Game.Save.isTraining);
        Assert.True(Game.Save.successData.IsMonsterAmountOver);

        Talk();
        // Deleting box0 brings the box back to five, with ぷち last, and the raise then ends.
        Game.Do("button MonsterBoxContent(Clone) 0", "button deleteButton", "button deleteYesButton", "wait 2");
        Clicks(1);
        Assert.Contains("monsterStatusCloseButton \"終了\"", Game.Screen());
        Assert.Equal(5, Game.Save.myMonsterList.Count);
        Assert.Equal("ぷち", Game.Save.myMonsterList[4].Name);
        Assert.False(Game.Save.isTraining);
        Assert.False(Shown(Box.MonstersPanelBG));
    }

    [Fact]
    public void DeletingTheJustRaisedMonsterFromAFullBoxGivesItsExpToTheHeroAndLeaves()
    {
        Raising(5, Section.Trainning3 + 1);
        Game.Save.successData.Exp = 50;
        int exp = Game.Save.heroData.exp;
        Talk();
        // Index 5 is the sixth entry, the just-raised ぷち; deleting it hands its 50 exp to the
        // hero.
        Game.Do("button MonsterBoxContent(Clone) 5", "button deleteButton", "button deleteYesButton", "wait 2");
        Clicks(1);
        Game.Do("wait 3");
        Assert.Equal("Tamago", Game.SceneName);
        Assert.Equal(exp + 50, Game.Save.heroData.exp);
        Assert.Equal(5, Game.Save.myMonsterList.Count);
        Assert.DoesNotContain(Game.Save.myMonsterList, m => m.Name == "ぷち");
        Assert.False(Game.Save.isTraining);
    }

    [Fact]
    public void BoxExtensionShowsCrystalsAndAddsFivePlacesForTen()
    {
        Raising(1);
        // 30 crystals buy one extension costing 10: capacity goes from 5 to 10 and crystals from
        // 30 to 20.
        Game.Save.crystal = 30;
        Game.Do("button listButton", "button addMonsterBoxButton");
        Assert.Contains("haveCrystal: x30 所持", Game.Screen());
        Game.Do("button extentionBuyButton", "wait 2");
        Assert.Contains("[window] モンスターBOXを拡張しました。", Game.Screen());
        Clicks(1);
        Assert.Equal(10, Game.Save.heroData.boxAmount);
        Assert.Equal(20, Game.Save.crystal);
        Assert.Contains("addMonsterBoxButton \"1/10\"", Game.Screen());
        Assert.False(Shown(Box.BuyBoxPanel));

        // With 9 crystals, one short of the price, the buy button is off.
        Game.Save.crystal = 9;
        Game.Do("button addMonsterBoxButton");
        Assert.Contains("haveCrystal: x9 所持", Game.Screen());
        Assert.Contains("[button, off] Canvas/IkuseiUIManager/MonsterBoxView/buyBoxPanel/extentionBuyButton", Game.Screen());
        Game.Do("button buyBoxCloseButton");
        Assert.False(Shown(Box.BuyBoxPanel));
    }

    [Fact]
    public void ExtendingAFullBoxEndsTheRaise()
    {
        Raising(5, Section.Trainning3 + 1);
        Talk();
        // Extending the box instead of deleting makes room: all six are kept, 6 of 10, and the
        // raise ends.
        Game.Do("button addMonsterBoxButton", "button extentionBuyButton", "wait 2");
        Clicks(1);
        Assert.Contains("monsterStatusCloseButton \"終了\"", Game.Screen());
        Assert.Equal(6, Game.Save.myMonsterList.Count);
        Assert.Equal(10, Game.Save.heroData.boxAmount);
        Assert.False(Game.Save.successData.IsMonsterAmountOver);
        Assert.False(Game.Save.isTraining);
    }

    [Fact]
    public void MovesListShowsKindPowerAccuracyAndDeletesAfterAsking()
    {
        Raising(1);
        var moves = Game.Save.myMonsterList[0].WazaList;
        // Master 0 is the physical たいあたり and master 4 the magic ほのおの息, as the list asserts.
        moves.Add(new WazaData(WazaManager.Instance.WazaMasters[0]));
        moves.Add(new WazaData(WazaManager.Instance.WazaMasters[4]));
        Game.Do("button listButton", "button MonsterBoxContent(Clone) 0", "button wazaButton");
        string list = Game.Screen();
        Assert.Contains("\"たいあたり\" 物理", list);
        Assert.Contains("\"ほのおの息\" 魔法", list);
        // Power is shown multiplied by 100, and the first move is selected when the list opens.
        Assert.Contains("powerText: 威力:" + WazaManager.Instance.WazaMasters[0].Power * 100, list);

        Game.Do("button ListButton(Clone) 1");
        var m = WazaManager.Instance.WazaMasters[4];
        Assert.Contains("powerText: 威力:" + m.Power * 100, Game.Screen());
        Assert.Contains("accuracyText: 命中率:" + m.Acc * 100, Game.Screen());

        // Delete asks first; confirming removes the move from the monster's own list and redraws
        // the list.
        Game.Do("button destroyButton", "wait 2");
        Assert.Contains("[window] ほのおの息を本当に削除しますか？", Game.Screen());
        Game.Do("button confirmButton", "wait 2");
        Clicks(1);
        Assert.Equal(new[] { "たいあたり" }, moves.Select(w => w.WazaName));
        Assert.DoesNotContain("ほのおの息", Game.Screen());
        Assert.Contains("\"たいあたり\" 物理", Game.Screen());

        Game.Do("button wazaCloseButton");
        Assert.False(Shown(IkuseiUIManager.Instance.WazaPanelView.gameObject));
        Assert.Empty(Game.Errors);
    }

    [Fact]
    public void MovesOfTheMonsterInTrainingAreItsOwn()
    {
        Raising(1);
        // A move added to the monster in training shows in its own list.
        Game.Save.successData.MonsterData.WazaList.Add(new WazaData(WazaManager.Instance.WazaMasters[6]));
        Game.Do("button monsterStatusButton", "button wazaButton");
        Assert.Contains("\"ひかりの矢\" 魔法", Game.Screen());
    }

    [Fact]
    public void SkillsListShowsTheShownMonstersSkills()
    {
        Raising(1);
        var skills = CSVLoader.Instance.GetSkillMasters();
        // Skill 0 is added as active and skill 2 as passive; the first one's description shows
        // when the list opens.
        Game.Save.myMonsterList[0].ActiveSkillList.Add(skills[0]);
        Game.Save.myMonsterList[0].PassivSkillList.Add(skills[2]);
        Game.Do("button listButton", "button MonsterBoxContent(Clone) 0", "button skillButton");
        string list = Game.Screen();
        Assert.Contains("\"" + skills[0].SkillName + "\" アクティブ", list);
        Assert.Contains("\"" + skills[2].SkillName + "\" パッシブ", list);
        Assert.Contains("descriptionText: " + skills[0].SkillDescription, list);
        Game.Do("button ListButton(Clone) 1");
        Assert.Contains("descriptionText: " + skills[2].SkillDescription, Game.Screen());
        Game.Do("button skillCloseButton");
        Assert.False(Shown(IkuseiUIManager.Instance.SkillPanelView.gameObject));

        // The monster in training has no skills, so the empty text shows.
        Game.Do("button monsterStatusCloseButton", "button monsterStatusButton", "button skillButton");
        Assert.Contains("descriptionText: スキルを持っていません。", Game.Screen());
    }

    [Fact]
    public void PlayerStatusShowsNameLevelsCrystalsAndTickets()
    {
        Raising(0);
        // The training count at index 2, the defence training, is set to 100; the other counts
        // stay at 0 and show Lv 1.
        Game.Save.trainingCnt[2] = 100;
        Game.Save.crystal = 42;
        Game.Save.pvpTicket = 3;
        Game.Do("button playerStatusButton");
        string st = Game.Screen();
        Assert.Contains("playerNameText: タロウ", st);
        Assert.Contains("hpLvText: 体力育生Lv:1", st);
        Assert.Contains("difLvText: 守備育成Lv:" + new TrainingLevelManager().GetTrainingLevel(2), st);
        Assert.Contains("evaLvText: 回避率育成Lv:1", st);
        Assert.Contains("playerLvText: Lv:" + Game.Save.heroData.CalcHeroLevel(), st);
        Assert.Contains("crystalText: x 42", st);
        Assert.Contains("ticketText: x 3", st);
        Game.Do("button playerStatusCloseButton");
        Assert.False(Shown(IkuseiUIManager.Instance.PlayerStatusView.gameObject));
    }

    [Theory]
    [InlineData(199, "G")]
    [InlineData(200, "F")]
    [InlineData(999, "E")]
    [InlineData(1000, "D")]
    [InlineData(4999, "A")]
    [InlineData(5000, "S")]
    [InlineData(6999, "SS")]
    [InlineData(7000, "")]
    public void RankLetterFollowsTheStatTotalWithHpCountedATenth(int total, string rank)
    {
        Game.Start(null);
        // HP counts a tenth, cut down, so 95 adds 9 and Atk = total - 9 makes the sum exactly
        // total. For example, 200 is 191 + 9, the first F; 7000 and above gives no letter.
        var m = new MonsterData(0) { Hp = 95, Atk = total - 9, Def = 0, Speed = 0, Wis = 0, Acc = 0, Eva = 0 };
        Assert.Equal(rank, new MonsterRankManager().GetRank(m));
    }
}

/*
 * Runs the tournament selection screen and tournament results. A lazily created singleton builds
 * one button for each tournament unlocked by ClearRank and tracks the selected one. SankaTap
 * records the choice, draws three opponents in SelectEnamy, and opens the battle panel through
 * TaisenManeger. Join advances the week and loads the Battle scene. TournamentEnd applies
 * experience, money and ClearRank for a first place, then runs the post-tournament talk. The
 * static tournamentDatas table is indexed by tournament number throughout.
 */
using System.Collections.Generic;
using Model;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TournamentManager
{
    /// <summary>
    /// Created on first access to Instance. The constructor runs Init, which touches
    /// IkuseiUIManager, so that must already exist.
    /// </summary>
    private static TournamentManager instance;
    private List<GameObject> buttonList = new List<GameObject>();
    /// <summary>
    /// The currently highlighted tournament number, which is also its index in buttonList; Init
    /// resets it to 0.
    /// </summary>
    private int tournamentNo;

    private TournamentManager()
    {
        Init();
    }

    public static TournamentManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TournamentManager();
            }

            return instance;
        }
    }

    private void Init()
    {
        IkuseiUIManager.Instance.JoinButton.interactable = false;
        IkuseiUIManager.Instance.MoneyText.text = SavableSingleton<SaveData>.Instance.successData.Money.ToString() + "G";
        tournamentNo = 0;
        // Old buttons are destroyed before rebuilding so repeated calls from TournamentUiUpdate do
        // not stack duplicates.
        foreach (Transform child in IkuseiUIManager.Instance.TournamentContent.transform)
        {
            Object.Destroy(child.gameObject);
        }

        buttonList.Clear();
        // Iterates from the last entry down and inserts at 0, so buttonList ends in ascending
        // order. With ClearRank 2, entries 0 to 3 are shown and buttonList[k] is tournament k.
        for (int i = tournamentDatas.Length - 1; i >= 0; i--)
        {
            // A fresh local on each pass, so each button's click handler captures its own
            // tournament.
            TournamentStruct data = tournamentDatas[i];
            if (data.tournamentNumber > SavableSingleton<SaveData>.Instance.successData.ClearRank + 1)
            {
                continue;
            }

            var item = Object.Instantiate(IkuseiUIManager.Instance.TournamentPrefab);
            buttonList.Insert(0, item);

            // Passes tournamentNumber, which TournamentSelect uses directly as an index into both
            // buttonList and tournamentDatas.
            item.GetComponent<Button>().onClick.AddListener(() => TournamentSelect(data.tournamentNumber));
            item.transform.Find("ImageBG/Image").GetComponent<Image>().sprite =
                IkuseiUIManager.Instance.RankImage[data.rankImage];
            item.transform.Find("ItemName").GetComponent<Text>().text = data.tournamentName;
            item.transform.Find("ItemMoney").GetComponent<Text>().text = string.Empty;
            item.transform.SetParent(IkuseiUIManager.Instance.TournamentContent.transform, false);
        }
    }

    public void TournamentUiUpdate()
    {
        Init();
        IkuseiUIManager.Instance.TournamentMoneyText.text = SavableSingleton<SaveData>.Instance.successData.Money.ToString() + "G";
    }

    public void TournamentSelect(int tournamentNo)
    {
        // Restores the previous button's color before storing the new number, so only one button
        // stays highlighted.
        buttonList[this.tournamentNo].GetComponent<Image>().color = IkuseiUIManager.Instance.NormalColor;
        this.tournamentNo = tournamentNo;
        buttonList[tournamentNo].GetComponent<Image>().color = IkuseiUIManager.Instance.SelectColor;
        TournamentStruct data = tournamentDatas[tournamentNo];
        bool canJoin = false;
        // Only the next rank can be joined; with ClearRank 2 that is tournament 3, while 0 to 2
        // stay visible but not joinable.
        if (data.tournamentNumber == SavableSingleton<SaveData>.Instance.successData.ClearRank + 1)
        {
            canJoin = true;
        }
        else
        {
            canJoin = false;
        }

        IkuseiUIManager.Instance.JoinButton.interactable = canJoin;
        IkuseiUIManager.Instance.TournamentDescriptionText.text = data.description;
    }

    public void Join()
    {
        // Set before the scene changes, so the battle can tell this is a tournament rather than
        // PvP.
        IkuseiUIManager.Instance.TaisenPanelView.TaisenButton.interactable = false;
        SavableSingleton<SaveData>.Instance.successData.IsTournament = true;
        IkuseiManager.Instance.WeekAdvance();
        LoadCanvas loadCanvas = Object.FindObjectOfType<LoadCanvas>();
        // In the fade branch, the scene loads inside the fade callback. The lines after this block
        // still run in this call, setting Ranking to 0 and loading the tournament's event before
        // the battle begins.
        if (GameObject.Find("FadeCanvas"))
        {
            var fade = GameObject.Find("FadeCanvas").GetComponent<Fade>();
            fade.FadeIn(1f, () =>
            {
                if (loadCanvas != null)
                {
                    loadCanvas.ShowChild();
                }
                SceneManager.LoadScene("Battle");
            });
        }
        else
        {
            if (loadCanvas != null)
            {
                loadCanvas.ShowChild();
            }
            SceneManager.LoadScene("Battle");
        }
        SavableSingleton<SaveData>.Instance.successData.Ranking = 0;
        SavableSingleton<SaveData>.Instance.successData.IsTournament = true;
        SavableSingleton<SaveData>.Instance.Save();
        EventLoader.Instance.EventLoad(SavableSingleton<SaveData>.Instance.successData.SelectTournament);
        SavableSingleton<SaveData>.Instance.Save();
    }

    public void SankaTap()
    {
        // Stored before SelectEnamy, which filters opponents by this value, and before
        // TournamentDispInit, which reads it for the title and ranks.
        SavableSingleton<SaveData>.Instance.successData.SelectTournament = tournamentNo;
        SelectEnamy();
        new TaisenManeger().TournamentDispInit();
    }

    public void SelectEnamy()
    {
        BattleData.Instance.monsterList = new List<MonsterData>();

        List<EnamyMaster> enamyMasters = CSVLoader.Instance.GetEnamyMasters();
        // Clone keeps the player's saved monster separate from the battle copy at index 0.
        BattleData.Instance.monsterList.Add(SavableSingleton<SaveData>.Instance.successData.MonsterData.Clone());

        List<MonsterData> list = new List<MonsterData>();
        SavableSingleton<SaveData>.Instance.successData.EnamyList.Clear();
        //対戦要員を選出
        foreach (var enamyMaster in enamyMasters)
        {
            if (enamyMaster.TournamentNumber == SavableSingleton<SaveData>.Instance.successData.SelectTournament)
            {
                list.Add(new MonsterData(enamyMaster));
            }
        }
        //対戦要因を3人抜き取る
        for (int i = 0; i < 3; i++)
        {
            int random = Random.Range(0, list.Count);
            // Their numbers are saved so TournamentDispInit can rebuild the opponent slots when
            // BattleData is empty.
            SavableSingleton<SaveData>.Instance.successData.EnamyList.Add(list[random].MonsterNumber);
            BattleData.Instance.monsterList.Add(list[random]);
            Sprite endImage = Resources.Load<Sprite>(list[random].Pass);
            list.RemoveAt(random);
        }

        BattleData.Instance.monsterList[0].IsMyMonster = true;
        SavableSingleton<SaveData>.Instance.Save();
        list.Clear();
    }

    public void TournamentEnd()
    {
        SavableSingleton<SaveData>.Instance.successData.IsTournament = false;
        SavableSingleton<SaveData>.Instance.successData.IsEventBattle = false;
        IkuseiUIManager.Instance.MonsterTapF = false;

        SavableSingleton<SaveData>.Instance.successData.EnamyList.Clear();
        // Taken before experience is added, so a level increase from the prize can be detected.
        int prevLv = SavableSingleton<SaveData>.Instance.heroData.CalcHeroLevel();
        // Only first place pays out: experience to both records, prize money, and ClearRank raised
        // to this tournament if it is higher than the current value.
        if (SavableSingleton<SaveData>.Instance.successData.Ranking == 1)
        {
            SavableSingleton<SaveData>.Instance.successData.Exp += tournamentDatas[SavableSingleton<SaveData>.Instance.successData.SelectTournament].exp;
            SavableSingleton<SaveData>.Instance.heroData.exp +=
                tournamentDatas[SavableSingleton<SaveData>.Instance.successData.SelectTournament].exp;
            if (SavableSingleton<SaveData>.Instance.successData.ClearRank < SavableSingleton<SaveData>.Instance.successData.SelectTournament)
                SavableSingleton<SaveData>.Instance.successData.ClearRank = SavableSingleton<SaveData>.Instance.successData.SelectTournament;
            SavableSingleton<SaveData>.Instance.successData.Money += tournamentDatas[SavableSingleton<SaveData>.Instance.successData.SelectTournament].prize;
            IkuseiUIManager.Instance.IkuseiUiUpdate();
            if (SavableSingleton<SaveData>.Instance.heroData.CalcHeroLevel() > prevLv)
            {
                IkuseiDataManager.Instance.IsPlayerLvUP = true;
            }

        }

        // MonsterTapF was set false above and is set true again only in this talk's callback.
        CharaTalkManager.Instance.TounamentTalk(() =>
        {
            IkuseiUIManager.Instance.MonsterTapF = true;
        });

        SavableSingleton<SaveData>.Instance.Save();
    }

    /// <summary>
    /// Read by index via SelectTournament and tournamentNumber, so entry order must match each
    /// tournament's number.
    /// </summary>
    public static TournamentStruct[] tournamentDatas =
        {
            new TournamentStruct(0, "Gランク大会", 0, 500, "Gランクの大会です。\n誰でも参加可能なお遊びの大会。", TournamentRank.G, string.Empty,
                101, 0),
            new TournamentStruct(1, "Fランク大会", 0, 1000, "Fランクの大会です。\n初心者ブリーダーが参加する登竜門的な大会。", TournamentRank.F, string.Empty,
                150, 0),
            new TournamentStruct(2, "Eランク大会", 0, 1500, "Eランクの大会です。\n中級者ブリーダーが参加する大会。", TournamentRank.E, string.Empty, 300, 1),
            new TournamentStruct(3, "Dランク大会", 0, 2000, "Dランクの大会です。\nブリーダー上級者が参加するレベルの高い大会。", TournamentRank.D, string.Empty,
                1000, 1),
            new TournamentStruct(4, "Cランク大会", 0, 2500, "Cランクの大会です。\n選ばれたブリーダーのみが参加できる特別な大会。", TournamentRank.C, string.Empty,
                3000, 2),
            new TournamentStruct(5, "Bランク大会", 0, 3000, "Bランクの大会です。\n国内の有名ブリーダーがあつまる大会。", TournamentRank.B, string.Empty, 5000,
                3),
            new TournamentStruct(6, "Aランク大会", 0, 3000, "Aランクの大会です。\n魔界全土から選出された由緒ある大会。", TournamentRank.A, string.Empty, 8000,
                4),
            new TournamentStruct(7, "Sランク大会", 0, 3000, "Sランクの大会です。\n次世代の魔王を決める究極の大会。", TournamentRank.S, string.Empty, 15000,
                5)
        };
}

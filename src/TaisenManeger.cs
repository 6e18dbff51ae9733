/*
 * Prepares the shared battle panel for two modes and records match results. TaisenStatusDispInit
 * fills the panel for a player-vs-player match using the player's own server data followed by any
 * opponents the backend returned. TournamentDispInit fills it for a tournament from BattleData or
 * the saved enemy list. In both modes the TaisenButton listener is replaced with the matching
 * start action. Join spends a ticket, saves the battle flags with Ranking reset to 0, and loads
 * the Battle scene. PVPEnd later reads Ranking back to adjust wins, losses and rank points, then
 * posts the player's data to the backend.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Model;
using UnityEngine.UI;

public class TaisenManeger
{
    /// <summary>
    /// Static, so it is shared by every instance: true after TaisenStatusDispInit, false after
    /// TournamentDispInit, and so it reflects whichever panel mode was opened last.
    /// </summary>
    public static bool isPvP;//TPvPか判定

    public void TaisenStatusDispInit()
    {
        isPvP = true;
        IkuseiUIManager.Instance.TaisenPanelView.TicketBG.SetActive(true);
        IkuseiUIManager.Instance.TaisenPanelView.HaveTicketAmount.text = "x" + SavableSingleton<SaveData>.Instance.pvpTicket;
        IkuseiUIManager.Instance.TaisenPanelView.TicketImage.SetActive(true);
        // Element 0 is always the player's own data and opponents follow, so later code can treat
        // index 0 as the player.
        List<ServerData> serverDatas = new List<ServerData>();
        // The battle roster is rebuilt from scratch in the same order as serverDatas, so index 0
        // here is also the player.
        BattleData.Instance.monsterList = new List<MonsterData>();
        serverDatas.Add(IkuseiDataManager.Instance.MyServerData);
        if (BackendMaster.s_BackEndMaster.taisenDataList != null)
        {
            serverDatas.AddRange(BackendMaster.s_BackEndMaster.taisenDataList);
        }
        // Only serverDatas[0], the player, feeds the header; the total is wins plus losses, so 3
        // wins and 2 losses shows "5戦3勝2敗".
        IkuseiUIManager.Instance.TaisenPanelView.PlayerStatusText.text = string.Format("ランク: {0}  {1}戦{2}勝{3}敗", serverDatas[0].int_userRankPoint, serverDatas[0].int_win + serverDatas[0].int_lose, serverDatas[0].int_win, serverDatas[0].int_lose);
        IkuseiUIManager.Instance.TaisenPanelView.TitleText.text = "対戦";
        IkuseiDataManager.Instance.ServerDatas = serverDatas;
        // Caps at four entries, one per MonsterStatusSets slot. Extra backend opponents are
        // neither shown nor added to the roster. With fewer opponents, the roster is shorter than
        // four.
        for (int i = 0; i < IkuseiDataManager.Instance.ServerDatas.Count && i < 4; i++)
        {
            // SetIntegerData runs before StatusInit and before _monsterData is read, because both
            // use the data it prepares.
            IkuseiDataManager.Instance.ServerDatas[i].SetIntegerData();
            IkuseiUIManager.Instance.TaisenPanelView.MonsterStatusSets[i].StatusInit(IkuseiDataManager.Instance.ServerDatas[i]);
            BattleData.Instance.monsterList.Add(IkuseiDataManager.Instance.ServerDatas[i]._monsterData);
        }
        // Safe to index because the player's entry is always added first; this marks which roster
        // entry the battle treats as the player's.
        BattleData.Instance.monsterList[0].IsMyMonster = true;
        IkuseiUIManager.Instance.TaisenPanelView.gameObject.SetActive(true);
        IkuseiUIManager.Instance.TaisenPanelView.CloseButton.interactable = true;
        // Listeners are cleared first because the same button is reused by TournamentDispInit with
        // a different action; without this, one tap would fire both.
        IkuseiUIManager.Instance.TaisenPanelView.TaisenButton.onClick.RemoveAllListeners();
        IkuseiUIManager.Instance.TaisenPanelView.TaisenButton.onClick.AddListener(() => { ButtonTapManager.Instance.TaisenStart(); });
    }

    public void TournamentDispInit()
    {
        isPvP = false;
        IkuseiUIManager.Instance.TaisenPanelView.PlayerStatusText.text = string.Empty;
        IkuseiUIManager.Instance.TaisenPanelView.TicketBG.SetActive(false);
        IkuseiUIManager.Instance.TaisenPanelView.TicketImage.SetActive(false);
        List<ServerData> serverDatas = new List<ServerData>();
        // Resets the selected monster index to 0 for the tournament; Join later stores this value
        // as pvpSelectMonsterIndex.
        IkuseiDataManager.Instance.SelectMonsterNo = 0;
        IkuseiDataManager.Instance.MyServerData = new ServerData().GetTournamentMyData();
        serverDatas.Add(IkuseiDataManager.Instance.MyServerData);
        // An empty roster means SelectEnamy has not filled BattleData in this session, so slots
        // are rebuilt from the saved EnamyList instead. That branch only fills the display and
        // leaves BattleData.monsterList empty.
        if (BattleData.Instance.monsterList.Count == 0)
        {
            IkuseiUIManager.Instance.TaisenPanelView.MonsterStatusSets[0].StatusInit(IkuseiDataManager.Instance.MyServerData);
            List<EnamyMaster> enamyMasters = CSVLoader.Instance.GetEnamyMasters();
            // Slot id + 1 is used because slot 0 holds the player; a saved list of three enemies
            // fills slots 1 to 3.
            for (int id = 0; id < SavableSingleton<SaveData>.Instance.successData.EnamyList.Count; id++)
            {
                ServerData enamyData = new ServerData();
                switch (id)
                {
                    case 0:
                        enamyData.name = "参加枠A";
                        break;
                    case 1:
                        enamyData.name = "参加枠B";
                        break;
                    case 2:
                        enamyData.name = "参加枠C";
                        break;
                }
                // Random.Range with int arguments excludes the upper bound, giving 1 to 8, so
                // tournament 2 shows a rank between 11 and 18. The value is rerolled each time the
                // panel opens.
                enamyData.userRank = (SavableSingleton<SaveData>.Instance.successData.SelectTournament * 5 + Random.Range(1, 9)).ToString();
                int enamyNumber = SavableSingleton<SaveData>.Instance.successData.EnamyList[id];
                // Find returns null when no master row has this number, and that null is passed
                // straight to the MonsterData constructor.
                enamyData._monsterData = new MonsterData(enamyMasters.Find(item => item.MonsterNumber == enamyNumber));
                IkuseiUIManager.Instance.TaisenPanelView.MonsterStatusSets[id + 1].StatusInit(enamyData);
            }
        }
        else
        {
            // Here the roster was built by SelectEnamy, with the player at 0 and three opponents
            // after. Each entry gets a fresh ServerData for display, and the player's rank line
            // comes from the hero level.
            for (int i = 0; i < BattleData.Instance.monsterList.Count; i++)
            {
                ServerData serverData = new ServerData();
                switch (i)
                {
                    case 0:
                        serverData.name = SavableSingleton<SaveData>.Instance.userName;
                        serverData.userRank = SavableSingleton<SaveData>.Instance.heroData.CalcHeroLevel().ToString();
                        break;
                    case 1:
                        serverData.name = "参加枠A";
                        serverData.userRank = (SavableSingleton<SaveData>.Instance.successData.SelectTournament * 5 + Random.Range(1, 9)).ToString();
                        break;
                    case 2:
                        serverData.userRank = (SavableSingleton<SaveData>.Instance.successData.SelectTournament * 5 + Random.Range(1, 9)).ToString();
                        serverData.name = "参加枠B";
                        break;
                    case 3:
                        serverData.userRank = (SavableSingleton<SaveData>.Instance.successData.SelectTournament * 5 + Random.Range(1, 9)).ToString();
                        serverData.name = "参加枠C";
                        break;
                }
                serverData._monsterData = BattleData.Instance.monsterList[i];
                IkuseiUIManager.Instance.TaisenPanelView.MonsterStatusSets[i].StatusInit(serverData);
            }
        }
        // Indexes tournamentDatas by SelectTournament, so that value must be a valid table index.
        IkuseiUIManager.Instance.TaisenPanelView.TitleText.text = TournamentManager.tournamentDatas[SavableSingleton<SaveData>.Instance.successData.SelectTournament].rank.ToString() + "ランク大会";
        IkuseiUIManager.Instance.TaisenPanelView.gameObject.SetActive(true);
        // Unlike the PvP panel, the close button is disabled, so the tournament panel can only be
        // left through the Join action wired below.
        IkuseiUIManager.Instance.TaisenPanelView.CloseButton.interactable = false;
        IkuseiUIManager.Instance.TaisenPanelView.TaisenButton.onClick.RemoveAllListeners();
        IkuseiUIManager.Instance.TaisenPanelView.TaisenButton.onClick.AddListener(() => { ButtonTapManager.Instance.Join(); });
        SavableSingleton<SaveData>.Instance.Save();
    }

    /// <summary>
    /// PVP終了時の結果処理
    /// </summary>
    public void PVPEnd()
    {
        // Clears the flag that Join set before the battle scene loaded.
        SavableSingleton<SaveData>.Instance.successData.IsPVP = false;
        IkuseiUIManager.Instance.MonsterTapF = true;
        // Join resets Ranking to 0 before the battle, so a value still at 0 here means no
        // placement was recorded. That case is counted as a loss, with the same penalty as fourth
        // place.
        if (SavableSingleton<SaveData>.Instance.successData.Ranking == 0)
        {
            WindowControl.Instance.ShowWindow(null, "対戦中にアプリを切断した場合は敗北扱いとなります。\n充電切れ等にはお気をつけ下さい。");
            SavableSingleton<SaveData>.Instance.lose++;
            // Math.Max keeps rank points at 1 or higher; starting from 2, a 2-point loss gives
            // max(1, 0) = 1.
            SavableSingleton<SaveData>.Instance.userRankPoint = System.Math.Max(1, SavableSingleton<SaveData>.Instance.userRankPoint - 2);
        }
        else
        {
            // Only first place adds to win; second through fourth each add a loss, though second
            // still gains a rank point. Values outside 0 to 4 change nothing, but the data is
            // still posted and saved below.
            switch (SavableSingleton<SaveData>.Instance.successData.Ranking)
            {
                case 1:
                    SavableSingleton<SaveData>.Instance.win++;
                    SavableSingleton<SaveData>.Instance.userRankPoint = SavableSingleton<SaveData>.Instance.userRankPoint + 2;
                    WindowControl.Instance.ShowWindowAndCharacter(null, "ミーナ", "Assistant/01",
                        "対戦勝利おめでとうございます！\nこの調子で育成も頑張りましょう！",
                        "勝数:" + SavableSingleton<SaveData>.Instance.win + "負数" + SavableSingleton<SaveData>.Instance.lose +
                        "ランク:" + SavableSingleton<SaveData>.Instance.userRankPoint + "になりました。");
                    break;
                case 2:
                    SavableSingleton<SaveData>.Instance.lose++;
                    SavableSingleton<SaveData>.Instance.userRankPoint = SavableSingleton<SaveData>.Instance.userRankPoint + 1;
                    WindowControl.Instance.ShowWindowAndCharacter(null, "ミーナ", "Assistant/01",
                        "対戦お疲れ様です。" + SavableSingleton<SaveData>.Instance.successData.Ranking + "位でしたね",
                        "この調子で育成も頑張りましょう！",
                        "勝数:" + SavableSingleton<SaveData>.Instance.win + "負数" + SavableSingleton<SaveData>.Instance.lose +
                        "ランク:" + SavableSingleton<SaveData>.Instance.userRankPoint + "になりました。");
                    break;
                case 3:
                    SavableSingleton<SaveData>.Instance.lose++;
                    // Third place costs one point with the same floor of 1, so 1 stays 1 and 5
                    // becomes 4.
                    SavableSingleton<SaveData>.Instance.userRankPoint = System.Math.Max(1, SavableSingleton<SaveData>.Instance.userRankPoint - 1);
                    WindowControl.Instance.ShowWindowAndCharacter(null, "ミーナ", "Assistant/01",
                        "対戦お疲れ様です。" + SavableSingleton<SaveData>.Instance.successData.Ranking + "位でしたね。",
                        "次はもっと上位を目指せるように育生頑張りましょう！",
                        "勝数:" + SavableSingleton<SaveData>.Instance.win + "負数" + SavableSingleton<SaveData>.Instance.lose +
                        "ランク:" + SavableSingleton<SaveData>.Instance.userRankPoint + "になりました。");
                    break;
                case 4:
                    SavableSingleton<SaveData>.Instance.lose++;
                    SavableSingleton<SaveData>.Instance.userRankPoint = System.Math.Max(1, SavableSingleton<SaveData>.Instance.userRankPoint - 2);
                    WindowControl.Instance.ShowWindowAndCharacter(null, "ミーナ", "Assistant/01",
                        "対戦お疲れ様です。" + SavableSingleton<SaveData>.Instance.successData.Ranking + "位でしたね。",
                        "次はもっと上位を目指せるように育生頑張りましょう！",
                        "勝数:" + SavableSingleton<SaveData>.Instance.win + "負数" + SavableSingleton<SaveData>.Instance.lose +
                        "ランク:" + SavableSingleton<SaveData>.Instance.userRankPoint + "になりました。");
                    break;
            }
        }

        // The data is built after the counters change, so the backend receives the updated win,
        // loss and rank values. The result callback is empty.
        ServerData serverData = new ServerData().GetMyData();
        IkuseiManager.Instance.StartCoroutine(BackendMaster.s_BackEndMaster.PostMyDataCoroutine(serverData, n => { }));
        SavableSingleton<SaveData>.Instance.Save();
    }

    public void JoinCheck()
    {
        // With a ticket, the join happens at once. Without one, the buy panel opens with its
        // button state and counts refreshed.
        if (SavableSingleton<SaveData>.Instance.pvpTicket > 0)
        {
            SoundManager.Instance.PlaySystemSE(11);
            Join();
        }
        else
        {
            SoundManager.Instance.PlaySystemSE(0);
            IkuseiUIManager.Instance.TaisenPanelView.BuyPanel.SetActive(true);
            ButtonInterctableCheck();
            HaveCrystalUpdate();
        }
    }

    private void ButtonInterctableCheck()
    {
        // The buy button is enabled whenever crystal is not 0; BuyTicket spends exactly one
        // crystal.
        IkuseiUIManager.Instance.TaisenPanelView.BuyButton.interactable = SavableSingleton<SaveData>.Instance.crystal != 0;
    }

    private void HaveCrystalUpdate()
    {
        IkuseiUIManager.Instance.TaisenPanelView.HaveCrystalText.text = "x " + SavableSingleton<SaveData>.Instance.crystal + " 所持";
        IkuseiUIManager.Instance.TaisenPanelView.HaveTicketAmount.text = "x " + SavableSingleton<SaveData>.Instance.pvpTicket;
    }

    public void BuyTicket()
    {
        // One crystal buys three tickets. The counters change immediately, while the refresh,
        // panel close and save run in the window's callback.
        SavableSingleton<SaveData>.Instance.crystal--;
        SavableSingleton<SaveData>.Instance.pvpTicket += 3;
        WindowControl.Instance.ShowWindow(() =>
        {
            HaveCrystalUpdate();
            IkuseiUIManager.Instance.TaisenPanelView.BuyPanel.SetActive(false);
            SavableSingleton<SaveData>.Instance.Save();
        }, "チケットを購入しました。");
    }

    public void Close()
    {
        IkuseiUIManager.Instance.TaisenPanelView.BuyPanel.SetActive(false);
    }

    public void Join()
    {
        // Disabled before a ticket is spent, so the panel cannot start a second join.
        IkuseiUIManager.Instance.TaisenPanelView.TaisenButton.interactable = false;
        SavableSingleton<SaveData>.Instance.pvpSelectMonsterIndex = IkuseiDataManager.Instance.SelectMonsterNo;
        SavableSingleton<SaveData>.Instance.pvpTicket--;
        SavableSingleton<SaveData>.Instance.successData.IsPVP = true;
        // Saved together with IsPVP, so PVPEnd reads a 0 here as a battle with no recorded
        // placement.
        SavableSingleton<SaveData>.Instance.successData.Ranking = 0;
        SavableSingleton<SaveData>.Instance.Save();
        // Looked up before any fade, so the same reference is used in both branches below. With no
        // FadeCanvas, the Battle scene loads without a fade.
        LoadCanvas loadCanvas = Object.FindObjectOfType<LoadCanvas>();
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
    }
}

/*
 * Sets up a raising session from the SaveData singleton when the scene starts, then moves that
 * session through its calendar and closes it. Start fills in missing session state, makes sure a
 * LoadCanvas and a Fade exist, and reaches StartCheck either at once or after a one-second
 * FadeOut. StartCheck runs the day-start steps, then ends the session, handles a tournament
 * retreat or loads the Event scene. DayAdvance, WeekAdvance and SeasonAdvance roll the calendar
 * counters, and IkuseiEnd returns items to the save data and sends player data.
 */
using Model;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

public class IkuseiManager : MonoBehaviour
{
    TapChecker tapchecker;
    /// <summary>
    /// Created in Start; EventDecision is called on it with false before the FadeOut path and with
    /// true in DayStartTaiming.
    /// </summary>
    VisitorEventManager visitorEventManager;

    public static IkuseiManager Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Stores this component in the static field behind Instance, so Instance is null for any
    /// script that reads it before this Awake runs.
    /// </summary>
    void Awake()
    {
        instance = GetComponent<IkuseiManager>();
    }

    #region 朝の処理

    void Start()
    {
        SoundManager.Instance.PlayBGM(3);
        tapchecker = new TapChecker();
        visitorEventManager = new VisitorEventManager();
        IkuseiUIManager.Instance.HpVer.maxValue = SavableSingleton<SaveData>.Instance.successData.MaxStamina;

        // IsInit guards a one-time move: haveKakinItemList is copied into HaveItemIDList and then
        // cleared, so reloading the scene cannot copy the same items twice.
        if (!SavableSingleton<SaveData>.Instance.successData.IsInit)
        {
            SavableSingleton<SaveData>.Instance.successData.HaveItemIDList = new List<ItemMaster>(SavableSingleton<SaveData>.Instance.haveKakinItemList);
            SavableSingleton<SaveData>.Instance.haveKakinItemList.Clear();
            SavableSingleton<SaveData>.Instance.successData.IsInit = true;
        }

        // A new MonsterData is built from tamagoData.nowGotMonster when no training is running or
        // the session has no monster; setting isTraining keeps that monster on later Starts.
        if (!SavableSingleton<SaveData>.Instance.isTraining || SavableSingleton<SaveData>.Instance.successData.MonsterData == null)
        {
            SavableSingleton<SaveData>.Instance.successData.MonsterData = new MonsterData(SavableSingleton<SaveData>.Instance.tamagoData.nowGotMonster);
            SavableSingleton<SaveData>.Instance.isTraining = true;
            IkuseiUIManager.Instance.MonsterTapF = true;
        }

        // Filled from trainingStructs only while empty, so entries are never appended twice.
        if (SavableSingleton<SaveData>.Instance.successData.MyTrainingList.Count == 0)
        {
            foreach (var p in Model.Structs.trainingStructs)
            {
                SavableSingleton<SaveData>.Instance.successData.MyTrainingList.Add(p);
            }
        }

        // A LoadCanvas already in the scene is reused, otherwise the prefab is instantiated;
        // CloseChild runs on whichever one results.
        LoadCanvas loadCanvas = FindObjectOfType<LoadCanvas>();
        IkuseiUIManager.Instance.Fade = FindObjectOfType<Fade>();
        if (!loadCanvas)
        {
            GameObject load = Instantiate(IkuseiUIManager.Instance.LoadCanvas);
            load.name = "LoadCanvas";
            loadCanvas = load.GetComponent<LoadCanvas>();
        }
        loadCanvas.CloseChild();
        // Tapping is disabled during a tournament or once Season is past Trainning3 (past Tamago
        // in debug mode), the same season test that makes StartCheck end the session.
        if (SavableSingleton<SaveData>.Instance.successData.IsTournament || SavableSingleton<SaveData>.Instance.successData.Season > Model.Section.Trainning3 || (SavableSingleton<SaveData>.Instance.successData.IsDebugMode && SavableSingleton<SaveData>.Instance.successData.Season > Model.Section.Tamago))
        {
            IkuseiUIManager.Instance.MonsterTapF = false;
        }
        // Without an existing Fade, one is instantiated and StartCheck runs before the sprite and
        // scale setup below; otherwise StartCheck waits for the FadeOut callback.
        if (!IkuseiUIManager.Instance.Fade)
        {
            GameObject fadeCanvas = Instantiate(IkuseiUIManager.Instance.FadeCanvas);
            IkuseiUIManager.Instance.Fade = fadeCanvas.GetComponent<Fade>();
            fadeCanvas.name = "FadeCanvas";
            StartCheck();
        }
        else
        {
            visitorEventManager.EventDecision(false);
            IkuseiUIManager.Instance.Fade.FadeOut(1f, () =>
            {
                StartCheck();
            });
        }
        successData = SavableSingleton<SaveData>.Instance.successData;
        MonsterData md = successData.MonsterData;
        // The sprite is loaded from Resources at md.Pass and copied onto the status button's child
        // named Image.
        IkuseiUIManager.Instance.MonsterGameObj.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(md.Pass);
        IkuseiUIManager.Instance.ContentsView.MonsterStatusButton.gameObject.transform.Find("Image").GetComponent<Image>().sprite = IkuseiUIManager.Instance.MonsterGameObj.GetComponent<SpriteRenderer>().sprite;
        IkuseiUIManager.Instance.IkuseiUiUpdate();

        
        // Size words are tested in the order small, medium, large; a Pass containing "medium" gets
        // 1.2 on every axis, and one with none of them stays at 1.
        Vector3 scale = new Vector3(1,1,1);
        if (md.Pass.IndexOf("small") >= 0)
        {
            scale = new Vector3(1.1f, 1.1f, 1.1f);
        }
        else if (md.Pass.IndexOf("medium") >= 0)
        {
            scale = new Vector3(1.2f, 1.2f, 1.2f);
        }
        else if (md.Pass.IndexOf("large") >= 0)
        {
            scale = new Vector3(1.3f, 1.3f, 1.3f);
        }

        IkuseiUIManager.Instance.MonsterGameObj.transform.localScale = scale;
    }

    void StartCheck()
    {
        DayStartTaiming();

        // Past the last training season, the end talk's callback adds the monster to myMonsterList
        // before IkuseiEnd.
        if (SavableSingleton<SaveData>.Instance.successData.Season > Model.Section.Trainning3 || (SavableSingleton<SaveData>.Instance.successData.IsDebugMode && SavableSingleton<SaveData>.Instance.successData.Season > Model.Section.Tamago))
        {
            CharaTalkManager.Instance.AssistantEndTalk(() =>
            {
                SavableSingleton<SaveData>.Instance.myMonsterList.Add(SavableSingleton<SaveData>.Instance.successData.MonsterData);
                IkuseiEnd();
            });
        }
        else
        {
            //大会撤退制度
            if (!SavableSingleton<SaveData>.Instance.successData.IsEvent && SavableSingleton<SaveData>.Instance.successData.IsTournament && SavableSingleton<SaveData>.Instance.successData.IsEventBattle)
            {
                // Rank 1 goes to TournamentEnd; any other rank clears the three flags, plays the
                // retire talk and then stores the monster and ends the session the same way as the
                // branch above.
                if (SavableSingleton<SaveData>.Instance.successData.Ranking == 1)
                {
                    TournamentManager.Instance.TournamentEnd();
                }
                else
                {
                    SavableSingleton<SaveData>.Instance.successData.IsTournament = false;
                    SavableSingleton<SaveData>.Instance.successData.IsEventBattle = false;
                    SavableSingleton<SaveData>.Instance.successData.IsEvent = false;
                    CharaTalkManager.Instance.RetireTalk(() =>
                    {
                        SavableSingleton<SaveData>.Instance.myMonsterList.Add(SavableSingleton<SaveData>.Instance.successData.MonsterData);
                        IkuseiEnd();
                    });
                }
            }

            // PVPEnd runs whenever IsPVP is set, independent of the tournament branch above.
            if (SavableSingleton<SaveData>.Instance.successData.IsPVP)
            {
                new TaisenManeger().PVPEnd();
            }

            // && binds tighter than ||, so this reads (IsTournament && IsEventBattle) || IsEvent.
            if (SavableSingleton<SaveData>.Instance.successData.IsTournament && SavableSingleton<SaveData>.Instance.successData.IsEventBattle || SavableSingleton<SaveData>.Instance.successData.IsEvent)
            {
                SceneManager.LoadScene("Event");
            }
        }

    }

    public void DayStartTaiming()
    {
        CharaTalkManager.Instance.TutorialTalk();
        new MonsterCommunication().Demand();
        visitorEventManager.EventDecision(true);
        // A day above 6 starts a new week first, so 7 becomes 0 through WeekAdvance before the
        // day-6 test below.
        if (SavableSingleton<SaveData>.Instance.successData.DayOfTheWeek > 6)
        {
            WeekAdvance();
        }
        // On day 6 the pre-tournament talk runs; in its callback an empty EnamyList opens the
        // tournament panel, otherwise TaisenManeger sets up the tournament display.
        if (SavableSingleton<SaveData>.Instance.successData.DayOfTheWeek == 6)
        {
            CharaTalkManager.Instance.TounamentBeforeTalk(() =>
            {
                if (SavableSingleton<SaveData>.Instance.successData.EnamyList.Count == 0)
                {
                    IkuseiUIManager.Instance.TournamentPanal.SetActive(true);
                    TournamentManager.Instance.TournamentUiUpdate();
                }
                else
                {
                    new TaisenManeger().TournamentDispInit();
                }
            });
        }
    }

    /// <summary>
    /// Moves one day forward and resets per-day counters; the week rollover happens on the next
    /// DayStartTaiming, not here.
    /// </summary>
    public void DayAdvance()
    {
        SavableSingleton<SaveData>.Instance.successData.IsVisitorEventCheck = false;
        SavableSingleton<SaveData>.Instance.successData.DayOfTheWeek++;
        SavableSingleton<SaveData>.Instance.successData.EmoteCnt = 0;
        // Counts down but stops at 0.
        if(SavableSingleton<SaveData>.Instance.successData.ItemCorrectionTurn > 0)
        {
            SavableSingleton<SaveData>.Instance.successData.ItemCorrectionTurn--;
        }
        SavableSingleton<SaveData>.Instance.Save();
    }

    public void WeekAdvance()
    {
        SavableSingleton<SaveData>.Instance.successData.DayOfTheWeek = 0;
        IkuseiUIManager.Instance.MonsterTapF = false;
        // Below 2 Week is incremented; at 2 SeasonAdvance takes over, so week 2 on day 7 becomes
        // the next Season, week 1, day 0.
        if (SavableSingleton<SaveData>.Instance.successData.Week < 2)
        {
            SavableSingleton<SaveData>.Instance.successData.Week++;
        }
        else
        {
            SeasonAdvance();
        }
        IkuseiUIManager.Instance.IkuseiUiUpdate();
    }

    public void SeasonAdvance()
    {

        SavableSingleton<SaveData>.Instance.successData.Week = 1;
        SavableSingleton<SaveData>.Instance.successData.Season++;
        SavableSingleton<SaveData>.Instance.successData.DayOfTheWeek = 0;
    }

    #endregion

    void IkuseiEnd()
    {
        SavableSingleton<SaveData>.Instance.successData.IsTournament = false;

        // Counts one more raised monster and clears the MonsterCorData held by CSVLoader.
        SavableSingleton<SaveData>.Instance.heroData.totalMonsterCount++;
        CSVLoader.Instance.MonsterCorData = null;
        // Both lists are rebuilt with only the session items whose Shop is "課金", which the next
        // Start copies back into HaveItemIDList.
        SavableSingleton<SaveData>.Instance.haveKakinItemList = new List<ItemMaster>();
        SavableSingleton<SaveData>.Instance.haveTamagoItemList = new List<ItemMaster>();
        foreach (ItemMaster itemMaster in SavableSingleton<SaveData>.Instance.successData.HaveItemIDList)
        {
            if (itemMaster.Shop == "課金")
            {
                SavableSingleton<SaveData>.Instance.haveKakinItemList.Add(itemMaster);
                SavableSingleton<SaveData>.Instance.haveTamagoItemList.Add(itemMaster);
            }
        }
        // Player data is sent only while the flag is 0; the flag is set to 1 only when the
        // callback returns Success.
        if (SavableSingleton<SaveData>.Instance.sendServerDataBoolInt == 0)
        {
            ServerData sendData = new ServerData().GetMyData();
            StartCoroutine(
                BackendMaster.s_BackEndMaster.NewMyDataCoroutine(sendData, PressNewCallBack));
        }
        // Runs without waiting for the upload coroutine, whose callback may arrive later.
        new MonsterBoxManager().End();
    }

    /// <summary>
    /// Any status other than Success leaves the flag at 0, so the next IkuseiEnd sends the data
    /// again.
    /// </summary>
    void PressNewCallBack(int status)
    {
        //新規登録
        if (status == (int)BackendMaster.ConnectStatus.Success)
        {
            SavableSingleton<SaveData>.Instance.sendServerDataBoolInt = 1;
            SavableSingleton<SaveData>.Instance.Save();
        }
    }

    /// <summary>
    /// Applies WeekAdvance's week and season rule after half a second, refreshes the UI and, in the
    /// FadeOut callback, plays the assistant talk and re-enables the menu buttons and monster
    /// tapping.
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.5f);

        if (SavableSingleton<SaveData>.Instance.successData.Week < 2)
        {
            SavableSingleton<SaveData>.Instance.successData.Week++;

        }
        else
        {
            SeasonAdvance();
        }




        IkuseiUIManager.Instance.IkuseiUiUpdate();
        IkuseiUIManager.Instance.Fade.FadeOut(1f, () =>
        {
            CharaTalkManager.Instance.AssistantTalk(null);
            IkuseiUIManager.Instance.ChangeActiveMenuButtons(true);
            IkuseiUIManager.Instance.MonsterTapF = true;
        });
    }

    IEnumerator Tutorial()
    {
        yield return new WaitForSeconds(0.5f);
        CharaTalkManager.Instance.TutorialTalk();
    }

    SuccessData successData;

    static IkuseiManager instance;

    static TextController.EndCallback ff;

}

/*
 * Routes taps from the raising scene's buttons to the objects that do the work: most handlers play
 * a system sound effect and then forward to a singleton manager or to a manager object this class
 * creates. Shared state lives in the SaveData singleton and in MonsterBoxManager's static end and
 * isMymonsterDisp flags, which several handlers read and clear. MenuButton stores selectCommand
 * before opening a confirmation window whose yes button calls ConfirmClick, so the command has to
 * be set first. MenuButton disables the main buttons, and the close handlers and the confirmation
 * windows' no callbacks enable them again. Deleting a boxed monster removes it from myMonsterList
 * and shifts the saved PvP selection index so that it still points at the same monster.
 */
using System.Collections.Generic;
using Model;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// 育成シーンのボタンタップ処理を担う
/// </summary>
public class ButtonTapManager : MonoBehaviour
{
    /// <summary>
    /// Created once with the component and shared by the list, click, status and delete handlers,
    /// so all of them act on the same box manager instance.
    /// </summary>
    MonsterBoxManager monsterBoxManager = new MonsterBoxManager();
    TrainingLevelManager trainingLevelManager = new TrainingLevelManager();
    /// <summary>
    /// Written by MenuButton and read later by ConfirmClick when the confirmation window's yes
    /// button is pressed; of the command cases, only 休養 does any work.
    /// </summary>
    CommandType selectCommand;
    /// <summary>
    /// Returns the static field assigned in Start, so it stays null until this component's Start
    /// has run.
    /// </summary>
    public static ButtonTapManager Instance
    {
        get
        {
            return instance;
        }
    }
    int selectItemNo;
    GameObject kakinShopPanel;
    ShopManager shopManager;
    TrainingManager trainingManager;
    TaisenManeger taisenManeger;
    PlayerStatusManager playerStatusManager;

    // Use this for initialization
    void Start()
    {
        // Stores this object's own ButtonTapManager component, which makes it reachable through
        // the static Instance property.
        instance = gameObject.GetComponent<ButtonTapManager>();
        kakinShopPanel = Resources.Load<GameObject>("Prefabs/KakinShopPanel");
        // TrainingSelect, TrainingStart, TaisenStart, BuyTicket, TicketPanelClose and the player
        // status handlers use these objects, so those handlers need Start to have run first.
        trainingManager = new TrainingManager();
        playerStatusManager = new PlayerStatusManager();
        taisenManeger = new TaisenManeger();
    }

    /// <summary>
    /// メニューボタンの処理
    /// </summary>
    [EnumAction(typeof(ButtonType))]
    public void MenuButton(int type)
    {
        // The int from the button event is cast to ButtonType; a value with no matching case falls
        // to default, and the only effect is that the main buttons are disabled at the end.
        switch ((ButtonType)type)
        {
            case ButtonType.トレーニング:
                SoundManager.Instance.PlaySystemSE(0);
                //　トレーニングパネルを表示
                trainingManager.Disp();
                IkuseiUIManager.Instance.ShopPanal.SetActive(false);
                break;
            case ButtonType.ショップ:
                SoundManager.Instance.PlaySystemSE(0);
                //　ショップのパネルをリセットしてから出す
                ShopManager.Instance.ShopDispResset();
                IkuseiUIManager.Instance.TrainingSubPanal.SetActive(false);
                IkuseiUIManager.Instance.StatusPanal.SetActive(false);
                IkuseiUIManager.Instance.PreviewResset();
                IkuseiUIManager.Instance.ShopPanal.SetActive(true);
                break;
            case ButtonType.アイテム:
                SoundManager.Instance.PlaySystemSE(0);
                // アイテム使用パネルを表示
                IkuseiUIManager.Instance.ItemPanal.SetActive(true);
                ItemManager.Instance.DispUpdate();
                IkuseiUIManager.Instance.TrainingSubPanal.SetActive(false);
                IkuseiUIManager.Instance.StatusPanal.SetActive(false);
                IkuseiUIManager.Instance.PreviewResset();
                break;
            case ButtonType.大会:
                // The tournament button toggles its panel from its current activeInHierarchy state
                // and plays no sound, but the main buttons are still disabled after the switch.
                IkuseiUIManager.Instance.TournamentPanal.SetActive(!IkuseiUIManager.Instance.TournamentPanal.activeInHierarchy);
                break;
            case ButtonType.休養:
                SoundManager.Instance.PlaySystemSE(0);
                IkuseiUIManager.Instance.DispReset();
                // Must be set before the window opens, because ConfirmClick reads it only when yes
                // is pressed.
                selectCommand = CommandType.休養;
                WindowControl.Instance.ShowWindow(null, "一日休んでモンスターの体力を回復させますか？");
                // Yes runs ConfirmClick; no only re-enables the main buttons that were disabled at
                // the end of this method.
                WindowControl.Instance.SetButton(ConfirmClick, () =>
                {
                    IkuseiUIManager.Instance.MainButtonSetInteractable(true);
                });

                break;
            case ButtonType.外出:
                // Unlike rest, going out neither plays a sound nor sets selectCommand; yes calls
                // GoOut directly.
                WindowControl.Instance.ShowWindow(null, "一日使用して外に出ますか？");
                WindowControl.Instance.SetButton(GoOut, () =>
                {
                    IkuseiUIManager.Instance.MainButtonSetInteractable(true);
                });
                break;
            default:
                break;
        }

        // Runs after every case, including default, so the main menu stays locked while a panel or
        // window opened here is showing.
        IkuseiUIManager.Instance.MainButtonSetInteractable(false);
    }

    /// <summary>
    /// トレーニングコマンドのボタンタップ
    /// </summary>
    /// <param name="no"></param>
    [EnumAction(typeof(CommandType))]
    public void TrainingSelect(int no)
    {
        SoundManager.Instance.PlaySystemSE(0);
        trainingManager.TrainingSelect(no);
    }

    /// <summary>
    /// トレーニングの決定ボタンタップ
    /// </summary>
    public void TrainingStart()
    {
        // Blocks MonsterTap while the training runs; TrainingDispEnd sets the flag back to true.
        IkuseiUIManager.Instance.MonsterTapF = false;
        SoundManager.Instance.PlaySystemSE(0);
        IkuseiUIManager.Instance.TrainingPanelView.gameObject.SetActive(false);
        // Uses the selection stored in IkuseiDataManager rather than a parameter, so
        // TrainingSelect must have recorded a choice before this runs.
        trainingManager.Training(IkuseiDataManager.Instance.TrainingSelectNo);
    }

    /// <summary>
    /// トレーニング実行前の確認画面で閉じるボタンが押された時の処理
    /// </summary>
    public void TrainingClose()
    {
        SoundManager.Instance.PlaySystemSE(1);
        IkuseiUIManager.Instance.TrainingPanelView.gameObject.SetActive(false);
        IkuseiUIManager.Instance.MainButtonSetInteractable(true);
    }


    /// <summary>
    /// ショップ購入ボタンタップ時の処理
    /// </summary>
    public void BuyClick()
    {
        SoundManager.Instance.PlaySystemSE(4);
        ShopManager.Instance.Buy();
    }

    /// <summary>
    /// 育成されたアマガエルを押す
    /// </summary>
    public void IkuseiEndClick()
    {
        SoundManager.Instance.PlaySystemSE(0);
        // Both static box flags are cleared before the scene change, so the next scene starts
        // without the end or own-monster view state.
        MonsterBoxManager.end = false;
        MonsterBoxManager.isMymonsterDisp = false;
        SceneLoder.Instance.FadeLoad("Tamago");
    }

    /// <summary>
    /// コマンドを確定
    /// </summary>
    public void ConfirmClick()
    {
        // Only the rest command has work here; the training command cases fall straight through to
        // DispReset.
        switch (selectCommand)
        {
            case CommandType.ランニング:
                break;
            case CommandType.筋トレ:
                break;
            case CommandType.忍耐:
                break;
            case CommandType.ダッシュ:
                break;
            case CommandType.勉強:
                break;
            case CommandType.的当て:
                break;
            case CommandType.回避:
                break;
            case CommandType.休養:
                SoundManager.Instance.PlaySystemSE(8);
                string drawText = string.Empty;
                // Random.Range with ints excludes the upper bound, so roll is 0 to 19: 0 (1 in 20)
                // gives a bonus of minus 20 and no condition change, 1 to 15 (15 in 20) raises the
                // condition by one, and 16 to 19 (4 in 20) adds a bonus of 20 and raises the
                // condition.
                int roll = Random.Range(0, 20);
                int restBonus = 0;
                if (roll == 0)
                {
                    // The '#' marks a page break that is split out before the text is shown.
                    drawText += "あまり休めなかったようだ。#";
                    restBonus -= 20;
                }
                if (roll > 0 && roll < 16)
                {
                    drawText += "しっかり休めたようだ。#";
                    ConditionManager.Instance.ConditionUp(1);
                    // The condition text is read after ConditionUp, so it shows the new value.
                    drawText += "調子が" + SavableSingleton<SaveData>.Instance.successData.Condition + "になった。\n";
                }
                if (roll >= 16)
                {
                    drawText += "休みを満喫したようだ。#";
                    restBonus += 20;
                    ConditionManager.Instance.ConditionUp(1);
                    drawText += "調子が" + SavableSingleton<SaveData>.Instance.successData.Condition + "になった。\n";
                }
                
                // Recovery is the bonus plus 50 times the rest correction, truncated to an int;
                // with a correction of 1.2 and roll 17 that is 20 + 60 = 80, and with 1.0 and roll
                // 0 it is -20 + 50 = 30.
                int heel = restBonus + (int)(50 * SavableSingleton<SaveData>.Instance.successData.EventCorrectionRest);
                drawText += SavableSingleton<SaveData>.Instance.successData.MonsterData.Name + "は体力が" + heel + "回復した。";
                // Capped at MaxStamina: stamina 70 with max 100 and a recovery of 80 becomes 100.
                SavableSingleton<SaveData>.Instance.successData.Stamina = Mathf.Min(SavableSingleton<SaveData>.Instance.successData.Stamina + heel, SavableSingleton<SaveData>.Instance.successData.MaxStamina);
                // The day advances before the result window shows; TrainingDispEnd runs only after
                // the window finishes.
                IkuseiManager.Instance.DayAdvance();
                // Splitting on '#' turns the text into separate pages, one for each marker plus
                // the text after the last one.
                WindowControl.Instance.ShowWindow(TrainingDispEnd, drawText.Split('#'));
                break;
            default:
                break;
        }

        // Runs for every command after the switch, including the ones that do nothing.
        IkuseiUIManager.Instance.DispReset();
    }

    /// <summary>
    /// 大会の種別選択ボタンタップ処理
    /// </summary>
    /// <param name="number"></param>
    public void TournamentSelect(int number)
    {
        SoundManager.Instance.PlaySystemSE(0);
        TournamentManager.Instance.TournamentSelect(number);
    }

    /// <summary>
    /// 大会の参加状況を見る処理
    /// </summary>
    public void SankaTap()
    {
        SoundManager.Instance.PlaySystemSE(0);
        // The player's tournament data is fetched synchronously and stored just before control
        // passes to TournamentManager.
        IkuseiDataManager.Instance.MyServerData = new Model.ServerData().GetTournamentMyData();
        TournamentManager.Instance.SankaTap();
    }

    /// <summary>
    /// 大会参加
    /// </summary>
    public void Join()
    {
        SoundManager.Instance.PlaySystemSE(11);
        TournamentManager.Instance.Join();
    }

    /// <summary>
    /// どこかに外出する
    /// </summary>
    public void GoOut()
    {
        // The order is advance the day, save, then load the area scene, so the spent day is stored
        // before the scene changes; the LoadCanvas is located in the current scene at call time.
        SoundManager.Instance.PlaySystemSE(10);
        IkuseiManager.Instance.DayAdvance();
        SavableSingleton<SaveData>.Instance.Save();
        LoadCanvas loadCanvas = FindObjectOfType<LoadCanvas>();
        loadCanvas.SceneLoad("NewAreaSelect");
    }

    /// <summary>
    /// 育成済みモンスターの確認パネルを出す処理
    /// </summary>
    public void IkuseizumiListTap()
    {
        SoundManager.Instance.PlaySystemSE(0);
        // The close button is made usable before the list is filled.
        IkuseiUIManager.Instance.MonsterBoxView.MonstersPanelCloseButton.interactable = true;
        monsterBoxManager.MonsterListDisp();
    }

    /// <summary>
    /// 育成済みモンスター確認パネルを閉じる
    /// </summary>
    public void IkuseizumiListClose()
    {
        SoundManager.Instance.PlaySystemSE(1);
        // Closing resets the selected monster index to 0 and hides the whole box view.
        IkuseiDataManager.Instance.SelectMonsterNo = 0;
        IkuseiUIManager.Instance.MonsterBoxView.gameObject.SetActive(false);
    }

    /// <summary>
    /// 育成済みモンスター一覧からモンスターを選択したことによるステータス表示
    /// </summary>
    /// <param name="no"></param>
    public void IkuseizumiMonsterClick(int no)
    {
        SoundManager.Instance.PlaySystemSE(0);
        monsterBoxManager.IkuseizumiMonsterClick(no);
    }

    /// <summary>
    /// 育成済みモンスター単体のステータスを見る決定ボタン
    /// </summary>
    public void MonsterStatusClose()
    {
        SoundManager.Instance.PlaySystemSE(1);
        IkuseiUIManager.Instance.MonsterBoxView.MonsterPanelBG.SetActive(false);
        // When the player's own raising monster was being shown alone, the whole box view closes
        // too and the flag is cleared.
        if (MonsterBoxManager.isMymonsterDisp)
        {
            MonsterBoxManager.isMymonsterDisp = false;
            IkuseiUIManager.Instance.MonsterBoxView.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 『処分する』ボタン
    /// </summary>
    public void MonsterDeleteButton()
    {
        SoundManager.Instance.PlaySystemSE(0);
        // The BGM stops while the delete prompt is open; the no callback, the cancel handler, the
        // confirm handler and the reset path restart it with PlayBGM(3).
        SoundManager.Instance.StopBGM();
        // The monster currently being raised, before the end of raising, takes the prompt path
        // whose yes callback runs MonsterDeleteCallBackYes; every other case opens the box delete
        // panel, which leads to MonsterDeleteConfirm or MonsterDeleteCancel.
        if (MonsterBoxManager.isMymonsterDisp && !MonsterBoxManager.end)
        {
            WindowControl.Instance.ShowWindowAndCharacter(null, "ミーナ", "Assistant/01", "この子、ダメでしたか...。\nすごく残念ですが仕方ないですね。\n教会の教えを30秒ほど見れば、処分できます。");
            WindowControl.Instance.SetButton(MonsterDeleteCallBackYes, MonsterDeleteCallBackNo);
        }
        else
        {
            IkuseiUIManager.Instance.MonsterBoxView.DeletePanel.SetActive(true);
        }
    }

    /// <summary>
    /// Result callback for the rewarded ad; only a finished ad discards the current raising, while
    /// skipped or failed results leave the save data as it was.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // Reset order: clear isTraining, rebuild both item lists from the current
                // successData, then replace successData; building the lists first is what keeps
                // items whose Shop is "課金" after the raising data is discarded.
                SavableSingleton<SaveData>.Instance.isTraining = false;
                SavableSingleton<SaveData>.Instance.haveKakinItemList = new List<ItemMaster>();
                SavableSingleton<SaveData>.Instance.haveTamagoItemList = new List<ItemMaster>();
                foreach (var item in SavableSingleton<SaveData>.Instance.successData.HaveItemIDList)
                {
                    if (item.Shop == "課金")
                    {
                        SavableSingleton<SaveData>.Instance.haveKakinItemList.Add(item);
                        SavableSingleton<SaveData>.Instance.haveTamagoItemList.Add(item);
                    }
                }
                // A fresh SuccessData drops everything else from this raising, and the save is
                // written before the scene loads.
                SavableSingleton<SaveData>.Instance.successData = new SuccessData();
                CSVLoader.Instance.MonsterCorData = null;
                SavableSingleton<SaveData>.Instance.Save();
                SceneLoder.Instance.FadeLoad("Tamago");
                SoundManager.Instance.PlayBGM(3);
                break;
            case ShowResult.Skipped:

                break;
            case ShowResult.Failed:

                break;
        }
    }

    void MonsterDeleteCallBackNo()
    {
        SoundManager.Instance.PlaySystemSE(1);
        SoundManager.Instance.PlayBGM(3);
    }

    void MonsterDeleteCallBackYes()
    {
        SoundManager.Instance.PlaySystemSE(7);

        // With no ad ready, the same reset runs at once, so deletion does not depend on an ad
        // being available.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            // Same sequence as the Finished case in HandleShowResult.
            SavableSingleton<SaveData>.Instance.isTraining = false;
            SavableSingleton<SaveData>.Instance.haveKakinItemList = new List<ItemMaster>();
            SavableSingleton<SaveData>.Instance.haveTamagoItemList = new List<ItemMaster>();
            foreach (var item in SavableSingleton<SaveData>.Instance.successData.HaveItemIDList)
            {
                if (item.Shop == "課金")
                {
                    SavableSingleton<SaveData>.Instance.haveKakinItemList.Add(item);
                    SavableSingleton<SaveData>.Instance.haveTamagoItemList.Add(item);
                }
            }
            SavableSingleton<SaveData>.Instance.successData = new SuccessData();
            CSVLoader.Instance.MonsterCorData = null;
            SavableSingleton<SaveData>.Instance.Save();
            SceneLoder.Instance.FadeLoad("Tamago");
            SoundManager.Instance.PlayBGM(3);
        }
    }
    /// <summary>
    /// Hides the box delete panel without removing anything and restarts the BGM stopped earlier.
    /// </summary>
    public void MonsterDeleteCancel()
    {
        SoundManager.Instance.PlaySystemSE(1);
        IkuseiUIManager.Instance.MonsterBoxView.DeletePanel.SetActive(false);
        SoundManager.Instance.PlayBGM(3);
    }

    /// <summary>
    /// The messages below build the name from myMonsterList when ShowWindow is called, before the
    /// RemoveAt further down, while the window callbacks run later, after the monster has already
    /// been removed.
    /// </summary>
    public void MonsterDeleteConfirm()
    {
        SoundManager.Instance.PlaySystemSE(7);
        SoundManager.Instance.PlayBGM(3);
        // The over-capacity path chooses between two follow-ups by where the removed monster sat
        // in the list.
        if (SavableSingleton<SaveData>.Instance.successData.IsMonsterAmountOver)
        {
            WindowControl.Instance.ShowWindow(() =>
            {
                // Evaluated after the removal, so equality means the removed index was the last
                // one: with 5 monsters and index 4 removed, Count becomes 4 and this branch runs.
                if (IkuseiDataManager.Instance.SelectMonsterNo == SavableSingleton<SaveData>.Instance.myMonsterList.Count)
                {
                    IkuseiUIManager.Instance.MonsterBoxView.DeletePanel.SetActive(false);
                    IkuseiUIManager.Instance.MonsterBoxView.MonsterPanelBG.SetActive(false);
                    IkuseiUIManager.Instance.MonsterBoxView.MonstersPanelBG.SetActive(false);
                    IkuseiUIManager.Instance.MainButtonSetInteractable(false);
                    monsterBoxManager.AmountOverDirectDeleteEnd();
                }
                else
                {
                    IkuseiUIManager.Instance.MonsterBoxView.DeletePanel.SetActive(false);
                    IkuseiUIManager.Instance.MonsterBoxView.MonstersPanelBG.SetActive(false);
                    monsterBoxManager.End();
                }
                // The over-capacity flag is cleared only after the window closes, whichever branch
                // ran.
                SavableSingleton<SaveData>.Instance.successData.IsMonsterAmountOver = false;
            }, SavableSingleton<SaveData>.Instance.myMonsterList[IkuseiDataManager.Instance.SelectMonsterNo].Name + "を処分しました。");
        }
        else {
            WindowControl.Instance.ShowWindow(() =>
            {
                // When raising has ended, the flags are cleared and the scene returns to Tamago;
                // otherwise the list is redrawn without the removed monster.
                if (MonsterBoxManager.end)
                {
                    IkuseiUIManager.Instance.MonsterBoxView.DeletePanel.SetActive(false);
                    IkuseiUIManager.Instance.MonsterBoxView.MonsterPanelBG.SetActive(false);
                    IkuseiUIManager.Instance.MonsterBoxView.MonstersPanelBG.SetActive(false);
                    IkuseiUIManager.Instance.MainButtonSetInteractable(false);
                    MonsterBoxManager.end = false;
                    MonsterBoxManager.isMymonsterDisp = false;
                    SceneLoder.Instance.FadeLoad("Tamago");
                }
                else
                {
                    IkuseiUIManager.Instance.MonsterBoxView.DeletePanel.SetActive(false);
                    IkuseiUIManager.Instance.MonsterBoxView.MonsterPanelBG.SetActive(false);
                    IkuseiUIManager.Instance.MonsterBoxView.MonstersPanelBG.SetActive(false);

                    monsterBoxManager.MonsterListDisp();
                }
            }, SavableSingleton<SaveData>.Instance.myMonsterList[IkuseiDataManager.Instance.SelectMonsterNo].Name + "を処分しました。");

        }
        // Runs right after ShowWindow returns and before either window callback.
        SavableSingleton<SaveData>.Instance.myMonsterList.RemoveAt(IkuseiDataManager.Instance.SelectMonsterNo);
        // Shows current count over capacity, for example "4/10" after removing one of 5 with a box
        // size of 10.
        IkuseiUIManager.Instance.MonsterBoxView.AddMonsterBoxButtonText.text = SavableSingleton<SaveData>.Instance.myMonsterList.Count + "/" + SavableSingleton<SaveData>.Instance.heroData.boxAmount;
        // If the deleted monster was the PvP pick, -1 marks no pick; if the pick sat later in the
        // list it moves down by one, so index 3 becomes 2 after removing index 1. A -1 set here
        // can never pass the second check, because the selected index is not negative.
        if (SavableSingleton<SaveData>.Instance.pvpSelectMonsterIndex == IkuseiDataManager.Instance.SelectMonsterNo)
        {
            SavableSingleton<SaveData>.Instance.pvpSelectMonsterIndex = -1;
        }
        if (SavableSingleton<SaveData>.Instance.pvpSelectMonsterIndex > IkuseiDataManager.Instance.SelectMonsterNo)
        {
            SavableSingleton<SaveData>.Instance.pvpSelectMonsterIndex--;
        }
        SavableSingleton<SaveData>.Instance.Save();
    }

    public void MyMonsterStatus()
    {
        SoundManager.Instance.PlaySystemSE(0);
        IkuseiUIManager.Instance.MonsterBoxView.MonstersPanelCloseButton.interactable = true;
        monsterBoxManager.MyMonsterDisp();
    }

    public void DebugButton()
    {
        // Only adds a monster while the box has a free slot, so the count never exceeds boxAmount
        // here.
        if (SavableSingleton<SaveData>.Instance.heroData.boxAmount > SavableSingleton<SaveData>.Instance.myMonsterList.Count)
        {
            Debug.Log("モンスターを生成しました。");

            // Builds a monster with every stat at its ConstData maximum plus the first skill
            // master and the first waza master; this method does not save the list.
            MonsterData data = new MonsterData(0);
            data.Acc = ConstData.MAXACC;
            data.Hp = ConstData.MAXHP;
            data.Atk = ConstData.MAXATK;
            data.Def = ConstData.MAXDIF;
            data.Speed = ConstData.MAXSPEED;
            data.Wis = ConstData.MAXWIS;
            data.Eva = ConstData.MAXEVA;
            data.ActiveSkillList.Add(CSVLoader.Instance.GetSkillMasters()[0]);
            data.WazaList.Add(new WazaData(WazaManager.Instance.WazaMasters[0]));
            SavableSingleton<SaveData>.Instance.myMonsterList.Add(data);
        }
    }

    public void MonsterBoxExtensionButton()
    {
        SoundManager.Instance.PlaySystemSE(0);
        // Ten crystals is the threshold: with 9 or fewer the extension button is disabled, but the
        // purchase panel still opens and shows the owned count.
        if (SavableSingleton<SaveData>.Instance.crystal < 10)
        {
            IkuseiUIManager.Instance.MonsterBoxView.ExtentionButton.interactable = false;
        }
        else
        {
            IkuseiUIManager.Instance.MonsterBoxView.ExtentionButton.interactable = true;
        }

        IkuseiUIManager.Instance.MonsterBoxView.HaveCrystal.text = "x" + SavableSingleton<SaveData>.Instance.crystal + " 所持";
        IkuseiUIManager.Instance.MonsterBoxView.BuyBoxPanel.SetActive(true);
    }

    public void MonsterBoxExtensionConfirm()
    {
        SoundManager.Instance.PlaySystemSE(4);
        // A new MonsterBoxExtention is created for each confirm tap.
        new MonsterBoxExtention().Extension();
    }

    public void MonsterBoxExtensionCloseButton()
    {
        SoundManager.Instance.PlaySystemSE(1);
        IkuseiUIManager.Instance.MonsterBoxView.BuyBoxPanel.SetActive(false);
    }


    /// <summary>
    /// アイテムを使用する処理
    /// </summary>
    /// <param name="number"></param>
    public void ItemUseSelect(int number)
    {
        SoundManager.Instance.PlaySystemSE(0);
        ItemManager.Instance.ItemSelect(number);
    }

    /// <summary>
    /// アイテムを使用ボタンの処理
    /// </summary>
    public void ItemUse()
    {
        SoundManager.Instance.PlaySystemSE(5);
        ItemManager.Instance.ItemUse();
    }

    /// <summary>
    /// アイテム使用パネルを閉じる処理
    /// </summary>
    public void ItemClose()
    {
        SoundManager.Instance.PlaySystemSE(1);
        IkuseiUIManager.Instance.ItemPanal.SetActive(false);
        IkuseiUIManager.Instance.MainButtonSetInteractable(true);
    }

    /// <summary>
    /// ショップアイテム個数アップボタンの処理
    /// </summary>
    /// <param name="i"></param>
    public void ItemCountUP(int i)
    {
        SoundManager.Instance.PlaySystemSE(0);
        ShopManager.Instance.ItemCountUP(i);
    }

    /// <summary>
    /// ショップアイテム選択ボタンの処理
    /// </summary>
    /// <param name="itemNo"></param>
    public void ItemSelect(int itemNo)
    {
        SoundManager.Instance.PlaySystemSE(0);
        ShopManager.Instance.ItemSelect(itemNo);
    }

    /// <summary>
    /// ショップを閉じる処理
    /// </summary>
    public void ShopClose()
    {
        SoundManager.Instance.PlaySystemSE(1);
        // Re-enables the main buttons disabled when the shop was opened, then resets the shop
        // state for the next visit.
        IkuseiUIManager.Instance.MainButtonSetInteractable(true);
        IkuseiUIManager.Instance.ShopPanal.SetActive(false);
        ShopManager.Instance.ShopInit();
    }

    /// <summary>
    /// ショップパネル左右の切り替え処理
    /// </summary>
    public void ForcusSwitching()
    {
        SoundManager.Instance.PlaySystemSE(0);
        ShopManager.Instance.ForcusSwitchng();
    }

    /// <summary>
    /// 結晶ショップオープンボタン
    /// </summary>
    public void CrystalShopOpen()
    {
        // The callback passed here is invoked by the shop control and refreshes the raising UI
        // through ClystalShopCallback.
        KakinShopControl.Instance.ShowKakinShop(() =>
        {
            IkuseiUIManager.Instance.ClystalShopCallback();
        });
    }

    /// <summary>
    /// トレーニング表示後のコールバック
    /// </summary>
    public void TrainingDispEnd()
    {

        // Completion callback for the rest window: it re-enables the menu, refreshes the UI, runs
        // the day start processing, and allows monster taps again.
        IkuseiUIManager.Instance.MainButtonSetInteractable(true);
        IkuseiUIManager.Instance.IkuseiUiUpdate();
        IkuseiManager.Instance.DayStartTaiming();
        IkuseiUIManager.Instance.MonsterTapF = true;
    }

    /// <summary>
    /// ウィンドウ消えた後の処理
    /// </summary>
    public void WindowDispEnd()
    {
        IkuseiUIManager.Instance.ChangeActiveMenuButtons(true);
    }

    /// <summary>
    /// モンスターをタップした時の処理
    /// </summary>
    public void MonsterTap()
    {
        // Ignored while MonsterTapF is false, for example between TrainingStart and
        // TrainingDispEnd.
        if (!IkuseiUIManager.Instance.MonsterTapF)
            return;
        new Emotion().heart();
        SoundManager.Instance.PlaySystemSE(6);
        WindowControl.Instance.ShowWindow(null, SavableSingleton<SaveData>.Instance.successData.MonsterData.Name + "は" + SavableSingleton<SaveData>.Instance.successData.MonsterDemand.trainingName + "トレーニングをやりたがっている。");
        // Trust rises only on a tap made while EmoteCnt is below 1; later taps just increase the
        // count.
        if (SavableSingleton<SaveData>.Instance.successData.EmoteCnt < 1)
        {
            SavableSingleton<SaveData>.Instance.successData.Trust++;
        }
        SavableSingleton<SaveData>.Instance.successData.EmoteCnt++;
    }

    /// <summary>
    /// 対戦ボタンタップ
    /// </summary>
    public void TaisenTap()
    {
        SoundManager.Instance.PlaySystemSE(0);

        // 育成済みモンスターを見ている場合、なにも出来ない様に
        if (MonsterBoxManager.isMymonsterDisp)
        {
            // Battles are refused while the player's own raising monster is being shown from the
            // box.
            WindowControl.Instance.ShowWindow(null, "育成中のモンスターでは対戦できません。");
            return;
        }

        //シーズン終了している場合
        if (SavableSingleton<SaveData>.Instance.successData.Season > Section.Trainning3)
        {
            WindowControl.Instance.ShowWindow(null, "現在は対戦できません。");
            return;
        }

        // The player's own server data is stored before the enemy data coroutine starts.
        IkuseiDataManager.Instance.MyServerData = new Model.ServerData().GetMyData();

        //敵データを持って来る処理
        StartCoroutine(BackendMaster.s_BackEndMaster.GetTaisenDataCoroutine(TaisenInstancePosition));
    }

    /// <summary>
    /// TaisenStatusDispInistまで行ったら処理を継続する為の処理
    /// </summary>
    /// <param name="status"></param>
    void TaisenInstancePosition(int status)
    {
        // With no connection the panel is set up at once from whatever data is present; otherwise
        // all battle data is fetched first and the panel is set up when that fetch calls back,
        // whatever status it reports.
        if (status == (int)BackendMaster.ConnectStatus.NoConnect)
        {
            // These calls use a new TaisenManeger each time rather than the taisenManeger field.
            new TaisenManeger().TaisenStatusDispInit();
        }
        else
        {
            StartCoroutine(BackendMaster.s_BackEndMaster.GetAllTaisenDataCoroutine((int allStatus) =>
            {
                new TaisenManeger().TaisenStatusDispInit();
            }));
        }

    }

    /// <summary>
    /// 対戦開始ボタンタップ
    /// </summary>
    public void TaisenStart()
    {
        taisenManeger.JoinCheck();
    }

    /// <summary>
    /// 対戦パネルを閉じるボタンタップ
    /// </summary>
    public void TaisenCloseTap()
    {
        SoundManager.Instance.PlaySystemSE(1);

        // Closing clears the fetched enemy lists and saves, so the next TaisenTap works from newly
        // fetched data.
        IkuseiUIManager.Instance.TaisenPanelView.gameObject.SetActive(false);
        // 取得したデータを破壊しとく
        BattleData.Instance.monsterList.Clear();
        SavableSingleton<SaveData>.Instance.successData.EnamyList.Clear();
        SavableSingleton<SaveData>.Instance.Save();
    }

    /// <summary>
    /// チケットを購入処理
    /// </summary>
    public void BuyTicket()
    {
        SoundManager.Instance.PlaySystemSE(4);

        taisenManeger.BuyTicket();
    }

    /// <summary>
    /// チケットを購入中の決定を押したら、下がって行く処理
    /// </summary>
    public void TicketPanelClose()
    {
        SoundManager.Instance.PlaySystemSE(1);
        taisenManeger.Close();
    }

    /// <summary>
    /// 技を確認するボタンタップ
    /// </summary>
    public void WazaButtonTap()
    {
        SoundManager.Instance.PlaySystemSE(0);

        WazaListManager.Instance.WazaListDisp();
    }

    /// <summary>
    /// 技リストから選択
    /// </summary>
    /// <param name="no"></param>
    public void WazaSelect(int no)
    {
        SoundManager.Instance.PlaySystemSE(0);

        WazaListManager.Instance.WazaSelect(no);
    }

    /// <summary>
    /// 技リストパネルを閉じる
    /// </summary>
    public void WazaListClose()
    {
        SoundManager.Instance.PlaySystemSE(1);

        WazaListManager.Instance.WazaListClose();
    }

    /// <summary>
    /// 技を削除する処理
    /// </summary>
    public void WazaDestroy()
    {
        SoundManager.Instance.PlaySystemSE(0);

        WazaListManager.Instance.WazaDestroy();
    }

    /// <summary>
    /// 持っているスキルを確認するボタンタップ
    /// </summary>
    public void SkillButtonTap()
    {

        SoundManager.Instance.PlaySystemSE(0);

        SkillListManager.Instance.SkillListDisp();
    }

    /// <summary>
    /// スキルリストからスキル選択
    /// </summary>
    /// <param name="no"></param>
    public void SkillSelect(int no)
    {
        SoundManager.Instance.PlaySystemSE(0);

        SkillListManager.Instance.SkillSelect(no);
    }

    /// <summary>
    /// スキルリストパネルを閉じる
    /// </summary>
    public void SkillListClose()
    {
        SoundManager.Instance.PlaySystemSE(1);
        SkillListManager.Instance.SkillListClose();

    }

    /// <summary>
    /// プレイヤーのステータスボタンを押す処理
    /// </summary>
    public void PlayerStatusButton()
    {
        SoundManager.Instance.PlaySystemSE(0);
        playerStatusManager.Disp();
    }

    /// <summary>
    /// プレイヤーのステータスを閉じた時の処理
    /// </summary>
    public void PlayerStatusClose()
    {
        SoundManager.Instance.PlaySystemSE(1);
        playerStatusManager.Close();
    }

    /// <summary>
    /// タイトル背景ボタンを押した時の処理
    /// </summary>
    public void TitleBackButton()
    {
        SoundManager.Instance.PlaySystemSE(0);
        // Loads the title scene directly through SceneManager rather than through
        // SceneLoder.FadeLoad.
        SceneManager.LoadScene("Title");
    }

    /// <summary>
    /// デバッグモード押下処理
    /// </summary>
    public void DebugModeTap()
    {
        // The flag lives on successData, so it is lost when a delete reset replaces successData.
        SavableSingleton<SaveData>.Instance.successData.IsDebugMode = true;
        Debug.Log("デバッグモード開始");
    }

    /// <summary>
    /// Backing field for Instance, assigned in Start.
    /// </summary>
    static ButtonTapManager instance;
}

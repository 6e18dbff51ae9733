/*
 * Shows the box of raised monsters and closes out a raising run. End first checks whether
 * myMonsterList holds more monsters than heroData.boxAmount. If it does, End opens the stored
 * list, locks its close button and stops without clearing successData or saving. Otherwise End
 * fills the status panel from successData, then clears the run and saves.
 * AmountOverDirectDeleteEnd is another exit: it adds the run's EXP to the hero and loads the
 * Tamago scene. MonsterListDisp rebuilds one entry per stored monster, and the static end flag
 * lets IkuseizumiMonsterClick hide the battle button once raising has ended.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MonsterBoxManager
{
    /// <summary>
    /// Set once a status panel for the just-raised monster has been shown; cleared where raising is
    /// left for Tamago (the end button, deleting on the end panel, the box-overflow exit).
    /// </summary>
    public static bool isMymonsterDisp;

    /// <summary>
    /// True from the moment raising ends until raising is left for Tamago; while set, picking a
    /// stored monster hides the battle button.
    /// </summary>
    public static bool end;

    public void End()
    {

        // This is set before the overflow check, so the flag is true even when End stops at the
        // overflow branch, and picks from the stored list then hide the battle button.
        end = true;

        // The comparison is strictly greater: with boxAmount 20, a count of 20 goes on to the
        // status panel and a count of 21 takes this branch.
        if (SavableSingleton<SaveData>.Instance.myMonsterList.Count > SavableSingleton<SaveData>.Instance.heroData.boxAmount)
        {
            MonsterListDisp();
            // 一覧から戻れない
            IkuseiUIManager.Instance.MonsterBoxView.MonstersPanelCloseButton.interactable = false;

            // The flag is written into successData, which is not reset on this path, so it is kept
            // for whichever exit follows.
            SavableSingleton<SaveData>.Instance.successData.IsMonsterAmountOver = true;

            WindowControl.Instance.ShowWindow(null, "モンスターの所持数が多すぎます。\nモンスターを処分するかBOXを拡張してください。");

            // End returns before successData is replaced, isTraining is cleared or Save is called,
            // so the run's monster and EXP remain in successData.
            return;
        }

        StatusPanelView MonsterStatusView;
        MonsterStatusView = IkuseiUIManager.Instance.MonsterBoxView.MonsterPanelBG.GetComponent<StatusPanelView>();

        IkuseiUIManager.Instance.MonsterBoxView.gameObject.SetActive(true);
        IkuseiUIManager.Instance.MonsterBoxView.MonsterPanelBG.SetActive(true);
        MonsterStatusView.MonsterName.text = 
            "No." + SavableSingleton<SaveData>.Instance.successData.MonsterData.MonsterNumber + " " + 
            SavableSingleton<SaveData>.Instance.successData.MonsterData.Type + "系/" +  
            SavableSingleton<SaveData>.Instance.successData.MonsterData.Attribution + "属性/" + 
            SavableSingleton<SaveData>.Instance.successData.MonsterData.MonsterName;
        MonsterStatusView.MyMonsterName.text = SavableSingleton<SaveData>.Instance.successData.MonsterData.Name;

        // The sprite is taken from the scene's MonsterGameObj, whereas MyMonsterDisp and
        // IkuseizumiMonsterDisp load it from Resources by Pass.
        MonsterStatusView.MonsterImage.GetComponent<Image>().sprite =
            IkuseiUIManager.Instance.MonsterGameObj.GetComponent<SpriteRenderer>().sprite;

        MonsterStatusView.MonsterStatusText[(int)StatusIndex.Type.HP].text = "HP " + SavableSingleton<SaveData>.Instance.successData.MonsterData.Hp;
        MonsterStatusView.MonsterStatusText[(int)StatusIndex.Type.ATK].text = "ATK " + SavableSingleton<SaveData>.Instance.successData.MonsterData.Atk;
        MonsterStatusView.MonsterStatusText[(int)StatusIndex.Type.DEF].text = "DEF " + SavableSingleton<SaveData>.Instance.successData.MonsterData.Def;
        MonsterStatusView.MonsterStatusText[(int)StatusIndex.Type.SPE].text = "SPE " + SavableSingleton<SaveData>.Instance.successData.MonsterData.Speed;
        MonsterStatusView.MonsterStatusText[(int)StatusIndex.Type.WIS].text = "WIS " + SavableSingleton<SaveData>.Instance.successData.MonsterData.Wis;
        MonsterStatusView.MonsterStatusText[(int)StatusIndex.Type.ACC].text = "ACC " + SavableSingleton<SaveData>.Instance.successData.MonsterData.Acc;
        MonsterStatusView.MonsterStatusText[(int)StatusIndex.Type.EVA].text = "EVA " + SavableSingleton<SaveData>.Instance.successData.MonsterData.Eva;
        // GetRank sums HP divided by 10 with the six other stats and maps the total to a letter.
        IkuseiUIManager.Instance.MonsterBoxView.MonsterPanelBG.GetComponent<StatusPanelView>().RankText.text =
            (new MonsterRankManager().GetRank(SavableSingleton<SaveData>.Instance.successData.MonsterData));
        // Only this path turns the EXP text and its image on and writes successData.Exp into it;
        // the other display methods do not touch them.
        MonsterStatusView.MonsterStatusText[(int)StatusIndex.Type.EXP].gameObject.SetActive(true);
        MonsterStatusView.ExpImage.gameObject.SetActive(true);
        MonsterStatusView.MonsterStatusText[(int)StatusIndex.Type.EXP].text = "EXP " + SavableSingleton<SaveData>.Instance.successData.Exp;
        // The battle button is hidden because the run is over; IkuseizumiMonsterClick also keeps
        // it hidden while end is set.
        MonsterStatusView.TaisenButton.gameObject.SetActive(false);

        // The selection points at the last entry of myMonsterList: with 5 stored monsters it
        // becomes 4.
        IkuseiDataManager.Instance.SelectMonsterNo
            = SavableSingleton<SaveData>.Instance.myMonsterList.Count - 1;

        // Every panel text above reads successData, so the reset that follows must stay after
        // them; reading afterwards would show the values of the new, empty SuccessData.
        isMymonsterDisp = true;
        SavableSingleton<SaveData>.Instance.isTraining = false;
        SavableSingleton<SaveData>.Instance.successData = new Model.SuccessData();
        SavableSingleton<SaveData>.Instance.Save();

        // This wires the shared panel button to IkuseiEndClick and labels it 終了 (end).
        EndButtonDisp();
    }

    public void AmountOverDirectDeleteEnd()
    {
        // The EXP is added before successData is replaced; in the other order, the new
        // SuccessData's Exp would be added instead.
        SavableSingleton<SaveData>.Instance.heroData.exp += SavableSingleton<SaveData>.Instance.successData.Exp;
        // The selection goes back to the first stored monster, and both static flags are cleared
        // so a later visit to this screen does not treat raising as ended.
        IkuseiDataManager.Instance.SelectMonsterNo = 0;
        SavableSingleton<SaveData>.Instance.isTraining = false;
        SavableSingleton<SaveData>.Instance.successData = new Model.SuccessData();
        end = false;
        isMymonsterDisp = false;
        // Saving happens before the scene change, so the cleared run and the added EXP are stored.
        SavableSingleton<SaveData>.Instance.Save();

        // 画面切り替え
        SceneLoder.Instance.FadeLoad("Tamago");
    }

    public void MonsterListDisp()
    {

        // With no stored monsters, only a message window appears; the callback passed to
        // ShowWindow hides the box view and the list panel.
        if(SavableSingleton<SaveData>.Instance.myMonsterList.Count == 0)
        {
            WindowControl.Instance.ShowWindow(() =>
            {
                IkuseiUIManager.Instance.MonsterBoxView.gameObject.SetActive(false);
                IkuseiUIManager.Instance.MonsterBoxView.MonstersPanelBG.SetActive(false);
            }, "育成済みのモンスターがいません。");
            return;
        }

        IkuseiUIManager.Instance.MonsterBoxView.gameObject.SetActive(true);
        IkuseiUIManager.Instance.MonsterBoxView.MonstersPanelBG.SetActive(true);
        // This shows usage against capacity; for example, 21 stored with boxAmount 20 reads 21/20,
        // which is what the overflow path in End displays.
        IkuseiUIManager.Instance.MonsterBoxView.AddMonsterBoxButtonText.text =
            SavableSingleton<SaveData>.Instance.myMonsterList.Count + "/" + SavableSingleton<SaveData>.Instance.heroData.boxAmount;

        //モンスターコンテントプレファブの参照
        GameObject contentPrefab = (GameObject)Resources.Load("Prefabs/UI/MonsterBoxContent");

        // Rebuilt on every opening, so a monster swapped for another or renamed shows as it is now.
        foreach(GameObject destroyObj in IkuseiDataManager.Instance.IkuseizumiMonsterList)
        {
            // Unity defers Object.Destroy to the end of the frame, but the tracking list is
            // cleared at once, so only the new entries are tracked.
            UnityEngine.Object.Destroy(destroyObj);
        }
        IkuseiDataManager.Instance.IkuseizumiMonsterList.Clear();

        int i = 0;
        foreach(Model.MonsterData monsterData in SavableSingleton<SaveData>.Instance.myMonsterList)
        {
            //参照の元となる物体を作る。
            GameObject contentObject = GameObject.Instantiate(contentPrefab);
            IkuseiDataManager.Instance.IkuseizumiMonsterList.Add(contentObject);
            // Passing worldPositionStays false keeps the prefab's local position and scale under
            // the scroll area instead of its world placement.
            contentObject.transform.SetParent(IkuseiUIManager.Instance.MonsterBoxView.ScrollRect.transform, false);

            // オブジェクトに画像と名前＆対戦編成中かどうかの表示
            contentObject.GetComponent<MonsterContentView>().image.sprite = Resources.Load<Sprite>(monsterData.Pass);
            contentObject.GetComponent<MonsterContentView>().nameText.text = monsterData.Name;
            // The marker appears only on the entry whose position equals pvpSelectMonsterIndex; an
            // index that matches no position marks none.
            if(i == SavableSingleton<SaveData>.Instance.pvpSelectMonsterIndex)
            {
                contentObject.GetComponent<MonsterContentView>().selectImage.SetActive(true);
            }

            //インデックスを指定しましょう。
            int tmpNo = i;
            contentObject.GetComponent<Button>().onClick.AddListener((delegate { ButtonTapManager.Instance.IkuseizumiMonsterClick(tmpNo); }));
            i++;
        }
    }

    public void IkuseizumiMonsterClick(int no)
    {
        // The battle button is shown first and hidden again below when end is set, so after End it
        // stays off for every stored monster.
        IkuseiUIManager.Instance.MonsterBoxView.MonsterPanelBG.GetComponent<StatusPanelView>().TaisenButton.gameObject.SetActive(true);
        // IkuseizumiMonsterDisp indexes myMonsterList directly with no, so no must lie in
        // 0..Count-1 or the List indexer throws ArgumentOutOfRangeException.
        IkuseiDataManager.Instance.SelectMonsterNo = no;

        IkuseizumiMonsterDisp(no);

        if (end)
        {
            IkuseiUIManager.Instance.MonsterBoxView.MonsterPanelBG.GetComponent<StatusPanelView>().TaisenButton.gameObject.SetActive(false);
        }
    }

    public void IkuseizumiMonsterDisp(int no)
    {

        // Only the status panel is activated here, not MonsterBoxView, so the box view is expected
        // to be open already.
        IkuseiUIManager.Instance.MonsterBoxView.MonsterPanelBG.SetActive(true);
        StatusPanelView MonsterStatusView;
        MonsterStatusView = IkuseiUIManager.Instance.MonsterBoxView.MonsterPanelBG.GetComponent<StatusPanelView>();

        //オブジェクトの中に値を入れる
        MonsterStatusView.MyMonsterName.text = SavableSingleton<SaveData>.Instance.myMonsterList[no].Name;
        MonsterStatusView.MonsterName.text =
            "No." + SavableSingleton<SaveData>.Instance.myMonsterList[no].MonsterNumber + " " +
            SavableSingleton<SaveData>.Instance.myMonsterList[no].Type + "系/" +
            SavableSingleton<SaveData>.Instance.myMonsterList[no].Attribution + "属性/" +
            SavableSingleton<SaveData>.Instance.myMonsterList[no].MonsterName;

        // Resources.Load returns null for a path it cannot resolve, which would leave the image
        // with a null sprite.
        MonsterStatusView.MonsterImage.GetComponent<Image>().sprite =
            Resources.Load<Sprite>(SavableSingleton<SaveData>.Instance.myMonsterList[no].Pass);

        MonsterStatusView.MonsterStatusText[(int)StatusIndex.Type.HP].text = 
            "HP " + SavableSingleton<SaveData>.Instance.myMonsterList[no].Hp;
        MonsterStatusView.MonsterStatusText[(int)StatusIndex.Type.ATK].text = 
            "ATK " + SavableSingleton<SaveData>.Instance.myMonsterList[no].Atk;
        MonsterStatusView.MonsterStatusText[(int)StatusIndex.Type.DEF].text = 
            "DEF " + SavableSingleton<SaveData>.Instance.myMonsterList[no].Def;
        MonsterStatusView.MonsterStatusText[(int)StatusIndex.Type.SPE].text = 
            "SPE " + SavableSingleton<SaveData>.Instance.myMonsterList[no].Speed;
        MonsterStatusView.MonsterStatusText[(int)StatusIndex.Type.WIS].text = 
            "WIS " + SavableSingleton<SaveData>.Instance.myMonsterList[no].Wis;
        MonsterStatusView.MonsterStatusText[(int)StatusIndex.Type.ACC].text = 
            "ACC " + SavableSingleton<SaveData>.Instance.myMonsterList[no].Acc;
        MonsterStatusView.MonsterStatusText[(int)StatusIndex.Type.EVA].text = 
            "EVA " + SavableSingleton<SaveData>.Instance.myMonsterList[no].Eva;
        MonsterStatusView.RankText.text =
            (new MonsterRankManager().GetRank(SavableSingleton<SaveData>.Instance.myMonsterList[no]));
    }

    public void MyMonsterDisp()
    {

        // This matches End's status panel but shows the run in progress: the sprite comes from
        // Pass, and the EXP text, its image and the battle button are left as they are.
        IkuseiUIManager.Instance.MonsterBoxView.gameObject.SetActive(true);
        IkuseiUIManager.Instance.MonsterBoxView.MonsterPanelBG.SetActive(true);
        StatusPanelView MonsterStatusView;
        MonsterStatusView = IkuseiUIManager.Instance.MonsterBoxView.MonsterPanelBG.GetComponent<StatusPanelView>();

        //オブジェクトの中に値を入れる
        MonsterStatusView.MyMonsterName.text = SavableSingleton<SaveData>.Instance.successData.MonsterData.Name;
        MonsterStatusView.MonsterName.text = 
            "No." + SavableSingleton<SaveData>.Instance.successData.MonsterData.MonsterNumber + " " +
            SavableSingleton<SaveData>.Instance.successData.MonsterData.Type + "系/" +
            SavableSingleton<SaveData>.Instance.successData.MonsterData.Attribution + "属性/" +
            SavableSingleton<SaveData>.Instance.successData.MonsterData.MonsterName;

        MonsterStatusView.MonsterImage.GetComponent<Image>().sprite =
            Resources.Load<Sprite>(SavableSingleton<SaveData>.Instance.successData.MonsterData.Pass);

        MonsterStatusView.MonsterStatusText[(int)StatusIndex.Type.HP].text = "HP " + SavableSingleton<SaveData>.Instance.successData.MonsterData.Hp;
        MonsterStatusView.MonsterStatusText[(int)StatusIndex.Type.ATK].text = "ATK " + SavableSingleton<SaveData>.Instance.successData.MonsterData.Atk;
        MonsterStatusView.MonsterStatusText[(int)StatusIndex.Type.DEF].text = "DEF " + SavableSingleton<SaveData>.Instance.successData.MonsterData.Def;
        MonsterStatusView.MonsterStatusText[(int)StatusIndex.Type.SPE].text = "SPE " + SavableSingleton<SaveData>.Instance.successData.MonsterData.Speed;
        MonsterStatusView.MonsterStatusText[(int)StatusIndex.Type.WIS].text = "WIS " + SavableSingleton<SaveData>.Instance.successData.MonsterData.Wis;
        MonsterStatusView.MonsterStatusText[(int)StatusIndex.Type.ACC].text = "ACC " + SavableSingleton<SaveData>.Instance.successData.MonsterData.Acc;
        MonsterStatusView.MonsterStatusText[(int)StatusIndex.Type.EVA].text = "EVA " + SavableSingleton<SaveData>.Instance.successData.MonsterData.Eva;
        MonsterStatusView.RankText.text =
             (new MonsterRankManager().GetRank(SavableSingleton<SaveData>.Instance.successData.MonsterData));
        isMymonsterDisp = true;
    }

    public void CloseButtonDisp()
    {
        // CloseButtonDisp and EndButtonDisp both use the one StatusPanelView.Button; AddListener
        // appends to the handlers already on it.
        StatusPanelView MonsterStatusView = IkuseiUIManager.Instance.MonsterBoxView.MonsterPanelBG.GetComponent<StatusPanelView>();
        MonsterStatusView.Button.GetComponent<Button>().onClick.AddListener(ButtonTapManager.Instance.IkuseizumiListClose);
        // The label is written to the button's child object named Text and becomes 閉じる (close).
        MonsterStatusView.Button.transform.Find("Text").GetComponent<Text>().text = "閉じる";
    }

    public void EndButtonDisp()
    {
        StatusPanelView MonsterStatusView = IkuseiUIManager.Instance.MonsterBoxView.MonsterPanelBG.GetComponent<StatusPanelView>();
        // On the same shared Button, this adds IkuseiEndClick; End calls this method after saving.
        MonsterStatusView.Button.GetComponent<Button>().onClick.AddListener(ButtonTapManager.Instance.IkuseiEndClick);
        MonsterStatusView.Button.transform.Find("Text").GetComponent<Text>().text = "終了";
    }

    private void OnDisable()
    {
        // This targets the Button of the StatusPanelView on StatusEndPanal, which is a different
        // panel from MonsterPanelBG.
        IkuseiUIManager.Instance.StatusEndPanal.GetComponent<StatusPanelView>().Button.SetActive(false);
    }
}

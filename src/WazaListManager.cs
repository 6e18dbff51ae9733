/*
 * Shows, selects and deletes the skills of one monster in the skill panel through one lazily
 * created instance. WazaListDisp chooses the monster and builds one button per entry of its
 * WazaList, WazaSelect marks a button by disabling it and fills the detail texts, and WazaDestroy
 * asks for confirmation before DestroyConfirmClick removes the skill. The button list in
 * IkuseiDataManager stays in the same order as WazaList, so one index, selectNo, addresses both.
 */
using Model;
using UnityEngine;
using UnityEngine.UI;

public class WazaListManager
{
    private static WazaListManager instance;
    private MonsterData monsterData;
    private int selectNo;

    public WazaListManager() { }

    public static WazaListManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new WazaListManager();
            }
            return instance;
        }
    }

    public void WazaListDisp()
    {
        IkuseiUIManager.Instance.WazaPanelView.gameObject.SetActive(true);

        // When isMymonsterDisp is false or end is true, the monster at SelectMonsterNo in
        // myMonsterList is shown; otherwise the one in successData.
        if (MonsterBoxManager.isMymonsterDisp == false ||
            MonsterBoxManager.end == true)
        {//myモンスター表示してなかったり終了してたらわざセレクト
            monsterData = SavableSingleton<SaveData>.Instance.myMonsterList[IkuseiDataManager.Instance.SelectMonsterNo];
        }
        else
        {
            monsterData = SavableSingleton<SaveData>.Instance.successData.MonsterData;
        }

        selectNo = 0;
        WazaListInit();

        // Selecting index 0 needs at least one button, so an empty panel skips it.
        if (IkuseiUIManager.Instance.WazaPanelView.WazaParant.transform.childCount != 0)
        {
            WazaSelect(0);
        }
    }

    private void WazaListInit()
    {
        //前の表示終わさせる
        foreach (GameObject btn in IkuseiDataManager.Instance.WazaButtonList)
        {
            GameObject.Destroy(btn);
        }
        IkuseiDataManager.Instance.WazaButtonList.Clear();

        int tmpInt = 0;

        foreach (WazaData wazaData in monsterData.WazaList)
        {
            // The loop counter is copied per iteration so each listener keeps its own index rather
            // than the final count.
            int tmp = tmpInt;

            //クリック時のアクション付けて生成
            GameObject button = GameObject.Instantiate(IkuseiUIManager.Instance.ItemPrefab);
            button.GetComponent<Button>().onClick.AddListener(() => ButtonTapManager.Instance.WazaSelect(tmp));

            button.transform.Find("ItemName").GetComponent<Text>().text = wazaData.WazaName;
            // Magic skills get the magic label and icon006, all others the physical label and
            // icon002.
            if (wazaData.MagicFlug == true)
            {
                button.transform.Find("ItemMoney").GetComponent<Text>().text = "魔法";
                button.transform.Find("ImageBG/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("Waza/icon006");
            }
            else
            {
                button.transform.Find("ItemMoney").GetComponent<Text>().text = "物理";
                button.transform.Find("ImageBG/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("Waza/icon002");
            }
            IkuseiDataManager.Instance.WazaButtonList.Add(button);
            button.transform.SetParent(IkuseiUIManager.Instance.WazaPanelView.WazaParant.transform, false);
            tmpInt++;
        }
    }

    public void WazaSelect(int index)
    {
        // The previous button is re-enabled first; after WazaListDisp resets selectNo, that is the
        // first button.
        IkuseiDataManager.Instance.WazaButtonList[selectNo].GetComponent<Button>().interactable = true;
        IkuseiDataManager.Instance.WazaButtonList[index].GetComponent<Button>().interactable = false;
        selectNo = index;

        IkuseiUIManager.Instance.WazaPanelView.DescriptionText.text = monsterData.WazaList[index].Description;
        // Power and Acc are shown scaled by 100, e.g. 0.8 becomes 80.
        IkuseiUIManager.Instance.WazaPanelView.PowerText.text = "威力:" + monsterData.WazaList[index].Power * 100;
        IkuseiUIManager.Instance.WazaPanelView.AccuracyText.text = "命中率:" + monsterData.WazaList[index].Acc * 100;
        IkuseiUIManager.Instance.WazaPanelView.DestroyButton.interactable = true;
    }

    public void WazaDestroy()
    {
        WindowControl.Instance.ShowWindow(null, new string[] { monsterData.WazaList[selectNo].WazaName + "を本当に削除しますか？" });
        // DestroyConfirmClick runs from the confirmation window's button; nothing is removed
        // before that.
        WindowControl.Instance.SetButton(DestroyConfirmClick, null);
    }

    private void DestroyConfirmClick()
    {//削除確認
        // The skill and its button are removed at the same index so the two lists stay aligned.
        monsterData.WazaList.RemoveAt(selectNo);
        GameObject.Destroy(IkuseiDataManager.Instance.WazaButtonList[selectNo]);
        IkuseiDataManager.Instance.WazaButtonList.RemoveAt(selectNo);

        IkuseiUIManager.Instance.WazaPanelView.DescriptionText.text = string.Empty;
        IkuseiUIManager.Instance.WazaPanelView.PowerText.text = string.Empty;
        IkuseiUIManager.Instance.WazaPanelView.AccuracyText.text = string.Empty;
        // Deleting again needs a new WazaSelect, which re-enables this button.
        IkuseiUIManager.Instance.WazaPanelView.DestroyButton.interactable = false;

        selectNo = 0;

        // WazaListInit is the window's callback, so the buttons are rebuilt from the shortened
        // WazaList.
        WindowControl.Instance.ShowWindow(WazaListInit, new string[] { "削除しました。" });
    }

    public void WazaListClose()
    {
        //前の表示終わさせる
        foreach (Transform childTransform in IkuseiUIManager.Instance.WazaPanelView.WazaParant.transform)
        {
            GameObject.Destroy(childTransform.gameObject);
        }

        IkuseiUIManager.Instance.WazaPanelView.DescriptionText.text = string.Empty;
        IkuseiUIManager.Instance.WazaPanelView.PowerText.text = string.Empty;
        IkuseiUIManager.Instance.WazaPanelView.AccuracyText.text = string.Empty;

        IkuseiUIManager.Instance.WazaPanelView.gameObject.SetActive(false);
        IkuseiDataManager.Instance.WazaButtonList.Clear();
    }
}

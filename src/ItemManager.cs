using System;
using System.Collections.Generic;
using Model;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Ikusei scene's item panel: lists the held items (successData.HaveItemIDList, one entry per
/// item with its Count), shows one and uses it. An item's effect comes from its ItemMaster row:
/// Kind says what UpKind/UpValue do, DownKind/Downvalue is a side effect lowering a status
/// (none when Downvalue is 0), and Turn is how many days an 効率 item lasts.
/// </summary>
public class ItemManager : MonoBehaviour
{
    static ItemManager instance;
    public static ItemManager Instance { get { return instance; } }

    /// <summary>
    /// アイテムボタンを並べる親
    /// </summary>
    [SerializeField]
    GameObject itemContent;

    /// <summary>
    /// 選択中のアイテム名
    /// </summary>
    [SerializeField]
    Text itemNameText;

    /// <summary>
    /// 選択中のアイテムの説明と所持数
    /// </summary>
    [SerializeField]
    Text descriptionText;

    [SerializeField]
    Button useButton;

    readonly List<GameObject> buttonList = new List<GameObject>();
    int selectNo = -1;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Rebuilds the list of held items with nothing selected.
    /// </summary>
    public void DispUpdate()
    {
        foreach (GameObject button in buttonList)
        {
            Destroy(button);
        }
        buttonList.Clear();
        selectNo = -1;
        itemNameText.text = string.Empty;
        descriptionText.text = string.Empty;
        useButton.interactable = false;

        List<ItemMaster> haveList = SavableSingleton<SaveData>.Instance.successData.HaveItemIDList;
        // Entries used up elsewhere are dropped so button i always matches haveList[i].
        haveList.RemoveAll(item => item.Count <= 0);

        for (int i = 0; i < haveList.Count; i++)
        {
            int tmp = i;
            ItemMaster item = haveList[i];
            GameObject button = Instantiate(IkuseiUIManager.Instance.ItemPrefab);
            button.GetComponent<Button>().onClick.AddListener(() => ButtonTapManager.Instance.ItemUseSelect(tmp));
            button.transform.Find("ItemName").GetComponent<Text>().text = item.ItemName;
            button.transform.Find("ItemMoney").GetComponent<Text>().text = "x" + item.Count;
            button.transform.Find("ImageBG/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>(item.Pass);
            button.transform.SetParent(itemContent.transform, false);
            buttonList.Add(button);
        }

        if (haveList.Count == 0)
        {
            descriptionText.text = "アイテムを持っていません。";
        }
    }

    /// <summary>
    /// Shows one held item; the disabled button marks the selection.
    /// </summary>
    public void ItemSelect(int number)
    {
        List<ItemMaster> haveList = SavableSingleton<SaveData>.Instance.successData.HaveItemIDList;
        if (number < 0 || number >= haveList.Count || number >= buttonList.Count)
        {
            return;
        }
        if (selectNo >= 0)
        {
            buttonList[selectNo].GetComponent<Button>().interactable = true;
        }
        buttonList[number].GetComponent<Button>().interactable = false;
        selectNo = number;

        ItemMaster item = haveList[number];
        itemNameText.text = item.ItemName;
        descriptionText.text = item.ItemDescription + "\n所持数: " + item.Count;
        useButton.interactable = true;
    }

    /// <summary>
    /// Uses one of the selected item: applies its effect, lowers its Count (removing it at 0),
    /// saves, refreshes the screen and shows what happened.
    /// </summary>
    public void ItemUse()
    {
        SuccessData successData = SavableSingleton<SaveData>.Instance.successData;
        if (selectNo < 0 || selectNo >= successData.HaveItemIDList.Count)
        {
            return;
        }
        ItemMaster item = successData.HaveItemIDList[selectNo];
        string monsterName = successData.MonsterData.Name;
        List<string> messages = new List<string> { monsterName + "に" + item.ItemName + "を使った。" };

        switch (item.Kind)
        {
            case ItemKind.ステータス:
                messages.Add(ChangeStatus(item.UpKind, (int)item.UpValue));
                break;
            case ItemKind.回復:
                int heel = (int)Mathf.Max(0, Mathf.Min(item.UpValue, successData.MaxStamina - successData.Stamina));
                successData.Stamina += heel;
                messages.Add(monsterName + "は体力が" + heel + "回復した。");
                break;
            case ItemKind.調子:
                ConditionManager.Instance.ConditionUp((int)item.UpValue);
                messages.Add(monsterName + "の調子が" + successData.Condition + "になった。");
                break;
            case ItemKind.効率:
                // TrainingManager multiplies training gains by ItemCorrection and puts it back to 1
                // once DayAdvance has counted ItemCorrectionTurn down to 0.
                successData.ItemCorrection = item.UpValue;
                successData.ItemCorrectionTurn = item.Turn;
                messages.Add(monsterName + "の育生効率が" + item.Turn + "日間上がった。");
                break;
        }

        if (item.Downvalue != 0)
        {
            messages.Add(ChangeStatus(item.DownKind, -(int)item.Downvalue));
        }

        item.Count--;
        if (item.Count <= 0)
        {
            successData.HaveItemIDList.RemoveAt(selectNo);
        }
        SavableSingleton<SaveData>.Instance.Save();

        IkuseiUIManager.Instance.IkuseiUiUpdate();
        DispUpdate();
        WindowControl.Instance.ShowWindow(null, messages.ToArray());
    }

    /// <summary>
    /// Changes one status of the monster in training by value (negative lowers it) through
    /// StatusManager and returns the line to show.
    /// </summary>
    private string ChangeStatus(StatusKind kind, int value)
    {
        SuccessData successData = SavableSingleton<SaveData>.Instance.successData;
        MonsterData monster = successData.MonsterData;
        // In StatusKind order; STAMINA (体力 names the same value) is the stamina limit.
        Func<int> current = () => new[] { monster.Hp, monster.Atk, monster.Def, monster.Speed, monster.Wis, monster.Acc, monster.Eva, (int)successData.MaxStamina }[(int)kind];
        string label = new[] { "HP", "攻撃力", "守備力", "素早さ", "賢さ", "命中率", "回避率", "体力の上限" }[(int)kind];
        int before = current();
        StatusManager.Instance.StatusUp(value, kind);
        int diff = current() - before;
        if (diff >= 0)
        {
            return monster.Name + "は" + label + "が" + diff + "上がった。";
        }
        return monster.Name + "は" + label + "が" + (-diff) + "下がった。";
    }
}

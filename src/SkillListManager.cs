using System.Collections.Generic;
using Model;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists and selects the skills of the shown monster on the skill panel, built like
/// WazaListManager: active skills first, then passive ones.
/// </summary>
public class SkillListManager : MonoBehaviour
{
    static SkillListManager instance;
    public static SkillListManager Instance { get { return instance; } }

    readonly List<SkillMaster> skillList = new List<SkillMaster>();
    int selectNo;

    void Awake()
    {
        instance = this;
    }

    public void SkillListDisp()
    {
        SkillPanelView view = IkuseiUIManager.Instance.SkillPanelView;
        view.gameObject.SetActive(true);

        // Same choice as WazaListManager: the stored monster at SelectMonsterNo unless the
        // own-monster box is showing and not ended; otherwise the monster in training.
        MonsterData monsterData;
        if (MonsterBoxManager.isMymonsterDisp == false || MonsterBoxManager.end == true)
        {
            monsterData = SavableSingleton<SaveData>.Instance.myMonsterList[IkuseiDataManager.Instance.SelectMonsterNo];
        }
        else
        {
            monsterData = SavableSingleton<SaveData>.Instance.successData.MonsterData;
        }

        foreach (GameObject btn in IkuseiDataManager.Instance.SkillButtonList)
        {
            Destroy(btn);
        }
        IkuseiDataManager.Instance.SkillButtonList.Clear();
        skillList.Clear();
        skillList.AddRange(monsterData.ActiveSkillList);
        skillList.AddRange(monsterData.PassivSkillList);
        selectNo = 0;
        view.DescriptionText.text = string.Empty;

        for (int i = 0; i < skillList.Count; i++)
        {
            // Per-iteration copy so each listener keeps its own index; button i is skillList[i].
            int tmp = i;
            GameObject button = Instantiate(IkuseiUIManager.Instance.ItemPrefab);
            button.GetComponent<Button>().onClick.AddListener(() => ButtonTapManager.Instance.SkillSelect(tmp));
            button.transform.Find("ItemName").GetComponent<Text>().text = skillList[i].SkillName.ToString();
            // The ItemMoney text is reused for the active/passive label.
            button.transform.Find("ItemMoney").GetComponent<Text>().text = skillList[i].IsActive ? "アクティブ" : "パッシブ";
            IkuseiDataManager.Instance.SkillButtonList.Add(button);
            button.transform.SetParent(view.SkillParant.transform, false);
        }

        if (skillList.Count != 0)
        {
            SkillSelect(0);
        }
        else
        {
            view.DescriptionText.text = "スキルを持っていません。";
        }
    }

    public void SkillSelect(int no)
    {
        if (no < 0 || no >= skillList.Count)
        {
            return;
        }
        // The disabled button marks the current selection.
        IkuseiDataManager.Instance.SkillButtonList[selectNo].GetComponent<Button>().interactable = true;
        IkuseiDataManager.Instance.SkillButtonList[no].GetComponent<Button>().interactable = false;
        selectNo = no;
        IkuseiUIManager.Instance.SkillPanelView.DescriptionText.text = skillList[no].SkillDescription;
    }

    public void SkillListClose()
    {
        SkillPanelView view = IkuseiUIManager.Instance.SkillPanelView;
        foreach (Transform child in view.SkillParant.transform)
        {
            Destroy(child.gameObject);
        }
        IkuseiDataManager.Instance.SkillButtonList.Clear();
        skillList.Clear();
        view.DescriptionText.text = string.Empty;
        view.gameObject.SetActive(false);
    }
}

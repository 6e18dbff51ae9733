/*
 * Plays a scripted event row by row from the event master table, applying each row's rewards and
 * branching into single battles or tournaments. Start keeps the rows for the saved EventID and,
 * when returning from a battle, jumps to the saved win or lose range. Each window calls NextWindow
 * when dismissed, which advances textIndex and either shows the next row, starts a battle, or ends
 * the event and loads the Ikusei scene. Progress lives in SaveData: IsEvent, IsEventBattle, the
 * win and lose ranges and Ranking are written before a scene change so the event resumes at the
 * right row.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Model;

public class EventManager : MonoBehaviour
{
    /// <summary>
    /// Rows for the current event only, in the order the loader returned them; textIndex and
    /// endIndex are positions in this list.
    /// </summary>
    private List<EventMaster> eventMasters;
    private int textIndex, endIndex;

    private Fade fade;
    private int fadeTime = 1;
    private void Start()
    {
        // Marked and saved first, so the save records that an event is running.
        SavableSingleton<SaveData>.Instance.successData.IsEvent = true;
        SavableSingleton<SaveData>.Instance.Save();
        eventMasters = new List<EventMaster>();
        foreach (EventMaster item in CSVLoader.Instance.GetEventMasters())
        {            
            if (SavableSingleton<SaveData>.Instance.successData.EventID == item.EventID)
            { eventMasters.Add(item); }
        }
        // The default range covers every row; textIndex starts at 0.
        endIndex = eventMasters.Count - 1;
        // Set when this scene was left for a battle: the saved range resumes on the win branch
        // when Ranking is 1, otherwise on the lose branch.
        if (SavableSingleton<SaveData>.Instance.successData.IsEventBattle)
        {
            if (SavableSingleton<SaveData>.Instance.successData.Ranking == 1)
            { textIndex = SavableSingleton<SaveData>.Instance.successData.WinEventStartIndex; endIndex = SavableSingleton<SaveData>.Instance.successData.WinEventEndIndex; }
            else
            { textIndex = SavableSingleton<SaveData>.Instance.successData.LoseEventStartIndex; endIndex = SavableSingleton<SaveData>.Instance.successData.LoseEventEndIndex; }
            // Outside a tournament the battle flag is cleared now; in a tournament it stays set.
            if (!SavableSingleton<SaveData>.Instance.successData.IsTournament)
            {
                SavableSingleton<SaveData>.Instance.successData.IsEventBattle = false;
            }
        }

        if (GameObject.Find("FadeCanvas"))
        {
            fade = GameObject.Find("FadeCanvas").GetComponent<Fade>();
            // With a FadeCanvas the first window waits for the fade and Wait's delay; without one
            // it appears at once.
            fade.FadeOut(fadeTime, () => { StartCoroutine(Wait()); });
        }
        else
        {
            ShowWindow();
        }
    }

    /// <summary>
    /// Callback given to every window this class opens.
    /// </summary>
    public void NextWindow()
    {
        // There is no return after EventEnd; the next check then fails because textIndex is not
        // below endIndex.
        if (textIndex == endIndex)
        {
            EventEnd();
        }
        if (textIndex < endIndex)
        {
            textIndex++;
            // Checks the row just left, not the new one: in a tournament, a row with a
            // WinEventIndex hands over to the tournament battle.
            if (SavableSingleton<SaveData>.Instance.successData.IsTournament && eventMasters[textIndex - 1].WinEventIndex != string.Empty)
            {
                TournamentStart();
                return;
            }
            // The flag is recorded before the battle check, so it is added even when the previous
            // row then starts a battle.
            if (eventMasters[textIndex].NextEventIndex != string.Empty)
            {
                EventFlugAdd();
            }
            // An EnamyID on the row just shown means a battle follows it, and the new row's window
            // is not opened here.
            if (eventMasters[textIndex - 1].EnamyID != string.Empty)
            {
                EventBattleStart();
                return;
            }
            ShowWindow();
        }
    }
    /// <summary>
    /// Clears and saves the running flag before returning to the training scene.
    /// </summary>
    private void EventEnd()
    {
        SavableSingleton<SaveData>.Instance.successData.IsEvent = false;
        SavableSingleton<SaveData>.Instance.Save();
        var loadCanvas = FindObjectOfType<LoadCanvas>();
        loadCanvas.SceneLoad("Ikusei");
    }
    private void EventFlugAdd()
    {
        SavableSingleton<SaveData>.Instance.successData.EventFlugList.Add(int.Parse(eventMasters[textIndex].NextEventIndex));
    }
    private void EventBattleStart()
    {
        // Ranges come from the row that triggered the battle; after the battle Start resumes at
        // one of them depending on Ranking.
        int[] winIndex = splitIndex(eventMasters[textIndex - 1].WinEventIndex);
        int[] loseIndex = splitIndex(eventMasters[textIndex - 1].LoseEventIndex);
        SavableSingleton<SaveData>.Instance.successData.WinEventStartIndex = winIndex[0];
        SavableSingleton<SaveData>.Instance.successData.WinEventEndIndex = winIndex[1];
        SavableSingleton<SaveData>.Instance.successData.LoseEventStartIndex = loseIndex[0];
        SavableSingleton<SaveData>.Instance.successData.LoseEventEndIndex = loseIndex[1];
        SavableSingleton<SaveData>.Instance.successData.IsEventBattle = true;
        // A new list holding the Clone() of the saved monster, marked as the player's, then one
        // enemy taken from the enemy master list at position EnamyID.
        BattleData.Instance.monsterList = new List<MonsterData>();
        BattleData.Instance.monsterList.Add(SavableSingleton<SaveData>.Instance.successData.MonsterData.Clone());
        BattleData.Instance.monsterList[0].IsMyMonster = true;
        BattleData.Instance.monsterList.Add(new MonsterData(CSVLoader.Instance.GetEnamyMasters()[int.Parse(eventMasters[textIndex - 1].EnamyID)]));
        // Reset to 0 before leaving; TounamentTalk treats a 0 that is still there as an
        // interrupted match.
        SavableSingleton<SaveData>.Instance.successData.Ranking = 0;
        SavableSingleton<SaveData>.Instance.Save();
        var loadCanvas = FindObjectOfType<LoadCanvas>();
        loadCanvas.SceneLoad("Battle");
    }
    private void TournamentStart()
    {
        int[] winIndex = splitIndex(eventMasters[textIndex - 1].WinEventIndex);
        int[] loseIndex = splitIndex(eventMasters[textIndex - 1].LoseEventIndex);
        SavableSingleton<SaveData>.Instance.successData.WinEventStartIndex = winIndex[0];
        SavableSingleton<SaveData>.Instance.successData.WinEventEndIndex = winIndex[1];
        SavableSingleton<SaveData>.Instance.successData.LoseEventStartIndex = loseIndex[0];
        SavableSingleton<SaveData>.Instance.successData.LoseEventEndIndex = loseIndex[1];
        SavableSingleton<SaveData>.Instance.successData.IsEventBattle = true;
        // Saved before the battle list is built, whereas EventBattleStart saves after building it.
        SavableSingleton<SaveData>.Instance.Save();
        // Reuses the existing list, so it must already have been created.
        BattleData.Instance.monsterList.Clear();
        BattleData.Instance.monsterList.Add(SavableSingleton<SaveData>.Instance.successData.MonsterData.Clone());
        BattleData.Instance.monsterList[0].IsMyMonster = true;
        List<EnamyMaster> datas = CSVLoader.Instance.GetEnamyMasters();
        foreach (var enamy in SavableSingleton<SaveData>.Instance.successData.EnamyList)
        {
            // Enemies are looked up by MonsterNumber, in the order of the saved EnamyList.
            BattleData.Instance.monsterList.Add(new MonsterData(datas.Find(item => item.MonsterNumber == enamy)));
        }
        var loadCanvas = FindObjectOfType<LoadCanvas>();
        loadCanvas.SceneLoad("Battle");
    }
    private int[] splitIndex(string indexs)
    {
        // Ranges use the full-width '～' separator: "3～7" gives [3, 7]; a non-numeric part makes
        // int.Parse throw.
        return indexs.Split('～').Select(int.Parse).ToArray();
    }

    private void ShowWindow()
    {
        // Rewards are applied every time a row is shown, and the last applied value can be placed
        // in the text.
        int otherValue = GetOther(eventMasters[textIndex].OtherData);
        string text = eventMasters[textIndex].Text;
        if (text.IndexOf("{value}") >= 0)
        {
            // E.g. OtherData "ATK|10" with a hero level correction of 0.2 shows 12 in place of
            // {value}.
            text = text.Replace("{value}", otherValue.ToString());
        }
        if (text.IndexOf("{0}")>=0)
        {
            // The player's name fills {0}.
            text = string.Format(text, SavableSingleton<SaveData>.Instance.userName);
        }
        if (eventMasters[textIndex].CharacterName != string.Empty)
        {
            // Text from the table holds literal backslash-n pairs, which are turned into line
            // breaks here.
            WindowControl.Instance.ShowWindowAndCharacter(NextWindow, eventMasters[textIndex].CharacterName, eventMasters[textIndex].ImagePass, new string[] { text.Replace("\\n", "\n") });
        }
        else
        {
            // Rows without a speaker name use the plain window.
            WindowControl.Instance.ShowWindow(NextWindow, new string[] { text.Replace("\\n", "\n") });
        }
    }
    IEnumerator Wait()
    {
        // 0.2 seconds shorter than the fade, e.g. 0.8 seconds when fadeTime is 1.
        yield return new WaitForSeconds(fadeTime - 0.2f);
        ShowWindow();
    }
    private int GetOther(string s)
    {
        // Splits on "[+]" into entries like "KIND|value", applies each in order and returns only
        // the last entry's result: "WAZA|3[+]ATK|10" returns the ATK gain, while "ATK|10[+]WAZA|3"
        // returns 0. An empty string gives one empty entry that matches no case and returns 0.
        int lastValue = 0;
        string[] otherDatas = s.Split(new string[] { "[+]" }, System.StringSplitOptions.None);
        foreach (string item in otherDatas)
        {
            string[] otherData = item.Split('|');
            lastValue = GetOtherProccess(otherData);
        }
        return lastValue;
    }
    private int GetOtherProccess(string[] getData)
    {
        // Only stat and stamina entries return a value; moves, skills and training levels return
        // 0.
        int result = 0;
        switch (getData[0])
        {
            case "HP":
            case "ATK":
            case "DEF":
            case "SPEED":
            case "WIS":
            case "ACC":
            case "EVA":
            // Stat gains are scaled by the hero level correction and truncated, e.g. 7 × 1.5 =
            // 10.5 gives 10.
            float heroCor = 1f + SavableSingleton<SaveData>.Instance.heroData.HeroLevelCor();
            int gain = (int)(int.Parse(getData[1]) * heroCor);
            result = gain;
            StatusManager.Instance.StatusUp(gain, (StatusKind)System.Enum.Parse(typeof(StatusKind), getData[0], true));
            break;
            // Stamina gains are not scaled. The key itself is parsed as a StatusKind name,
            // ignoring case.
            case "体力":
            case "STAMINA":
            result = int.Parse(getData[1]);
            StatusManager.Instance.StatusUp(int.Parse(getData[1]), (StatusKind)System.Enum.Parse(typeof(StatusKind), getData[0], true));
            break;
            case "WAZA":
            WazaGet(int.Parse(getData[1]));
            break;
            case "SKILL":
            SkillGet(int.Parse(getData[1]));
            break;
            case "体力育成LV":
            // Each training level key maps to its TRAINING.TYPE value, and the entry's number is
            // the amount added.
            TrainingLevelUp((int)Define.TRAINING.TYPE.体力, int.Parse(getData[1]));
            break;
            case "筋力育成LV":
            TrainingLevelUp((int)Define.TRAINING.TYPE.筋力, int.Parse(getData[1]));
            break;
            case "守備育成LV":
            TrainingLevelUp((int)Define.TRAINING.TYPE.守備, int.Parse(getData[1]));
            break;
            case "素早さ育成LV":
            TrainingLevelUp((int)Define.TRAINING.TYPE.素早さ, int.Parse(getData[1]));
            break;
            case "賢さ育成LV":
            TrainingLevelUp((int)Define.TRAINING.TYPE.賢さ, int.Parse(getData[1]));
            break;
            case "命中率育成LV":
            TrainingLevelUp((int)Define.TRAINING.TYPE.命中率, int.Parse(getData[1]));
            break;
            case "回避率育成LV":
            TrainingLevelUp((int)Define.TRAINING.TYPE.回避率, int.Parse(getData[1]));
            break;
            default:
            break;
        }
        return result;
    }

    /// <summary>
    /// 訓練レベル上昇
    /// </summary>
    /// <param name="trainingType"></param>
    void TrainingLevelUp(int trainingType, int upValue)
    {
        // A new TrainingLevelManager is created for every call.
        new TrainingLevelManager().TrainingLevelUp(trainingType, upValue);
    }
    void WazaGet(int id)
    {
        // An id of 999 grants nothing.
        if (id == 999) return;
        // The move is found by position in WazaMasters and added only if no known move has the
        // same WazaNo.
        WazaMaster wazaMaster = WazaManager.Instance.WazaMasters[id];
        bool getNew = true;
        foreach (var waza in SavableSingleton<SaveData>.Instance.successData.MonsterData.WazaList)
        {
            if (waza.WazaNo == id)
            {
                getNew = false;
                break;
            }
        }
        if (getNew)
        {
            SavableSingleton<SaveData>.Instance.successData.MonsterData.WazaList.Add(new WazaData(wazaMaster));
        }
    }
    void SkillGet(int id)
    {
        SkillMaster skillMaster = CSVLoader.Instance.GetSkillMasters()[id];
        // Active and passive skills go into separate lists; in either list, a skill with an
        // existing SkillID is not added again.
        if (skillMaster.IsActive)
        {
            bool skillFlg = true;
            foreach (SkillMaster skill in SavableSingleton<SaveData>.Instance.successData.MonsterData.ActiveSkillList)
            {
                if (skill.SkillID == id)
                {
                    skillFlg = false;
                    break;
                }
            }
            if (skillFlg)
            {
                SavableSingleton<SaveData>.Instance.successData.MonsterData.ActiveSkillList.Add(skillMaster);
            }
        }
        else
        {
            bool skillFlg = true;
            foreach (SkillMaster skill in SavableSingleton<SaveData>.Instance.successData.MonsterData.PassivSkillList)
            {
                if (skill.SkillID == id)
                {
                    skillFlg = false;
                    break;
                }
            }
            if (skillFlg)
            {
                SavableSingleton<SaveData>.Instance.successData.MonsterData.PassivSkillList.Add(skillMaster);
            }
        }

    }
}

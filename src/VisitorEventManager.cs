/*
 * Decides whether a visitor event happens, only while IsVisitorEventCheck is unset, and sets that
 * flag. On a successful roll it picks an event ID, preferring queued flagged events over common
 * ones, saves, and switches to the Event scene. The constructor builds the pool of common event
 * IDs minus those already recorded in ExitCommonEvent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class VisitorEventManager
{
    private List<int> commonVisitorEventList;

    public VisitorEventManager()
    {
        var list = new List<int>();
        list.Add(300);
        list.Add(302);
        list.Add(303);
        list.Add(304);
        list.Add(306);
        list.Add(500);
        commonVisitorEventList = list;
        // Removes every ID already recorded as used, so a common event is offered at most once
        // while it stays in ExitCommonEvent.
        foreach (int exitCommon in SavableSingleton<SaveData>.Instance.successData.ExitCommonEvent)
        {
            commonVisitorEventList.Remove(exitCommon);
        }
    }

    public void EventDecision(bool fade)
    {
        // Skips if already checked, an event is pending, a tournament is on, DayOfTheWeek is 6 or
        // more, or it is week 1 of the Tamago season before day 4.
        if (SavableSingleton<SaveData>.Instance.successData.IsVisitorEventCheck
            || SavableSingleton<SaveData>.Instance.successData.IsEvent
            || SavableSingleton<SaveData>.Instance.successData.IsTournament
            || SavableSingleton<SaveData>.Instance.successData.DayOfTheWeek >= 6
            || (SavableSingleton<SaveData>.Instance.successData.Week) == 1 && SavableSingleton<SaveData>.Instance.successData.Season == Model.Section.Tamago && SavableSingleton<SaveData>.Instance.successData.DayOfTheWeek < 4)
        { //訪問者イベントの有無のチェック　訪問者イベントが出たら終わり, とかく色々やってたら処理処理
            return;
        }
        else
        {
            // The flag is set before the roll and saved right after it, so a failed roll still
            // uses up this check.
            SavableSingleton<SaveData>.Instance.successData.IsVisitorEventCheck = true;
        }

        int roll = Random.Range(0, 100);
        SavableSingleton<SaveData>.Instance.Save();
        // Random.Range(0, 100) yields 0 to 99, and only rolls of 0 through 10 go on, which is 11
        // chances in 100.
        if (roll > 10)
        {//訪問者イベント確定（10％）
            return;
        }
        //ここは訪問者イベント

        if (SavableSingleton<SaveData>.Instance.successData.EventFlugList.Count > 0)
        {//Event_flugの数
            int cnt = SavableSingleton<SaveData>.Instance.successData.EventFlugList.Count;
            int i = Random.Range(0, cnt);

            // The chosen flagged event is removed from the list, so it cannot be drawn again.
            SavableSingleton<SaveData>.Instance.successData.EventID = SavableSingleton<SaveData>.Instance.successData.EventFlugList[i];

            SavableSingleton<SaveData>.Instance.successData.EventFlugList.RemoveAt(i);
            SavableSingleton<SaveData>.Instance.successData.IsEvent = true;
        }
        else if (commonVisitorEventList.Count > 0)
        {//Event_flugの数
            int cnt = commonVisitorEventList.Count;

            SavableSingleton<SaveData>.Instance.successData.EventID = commonVisitorEventList[Random.Range(0, cnt)];

            // Recording the ID in ExitCommonEvent keeps later instances from offering it; this
            // instance's own list still holds it.
            SavableSingleton<SaveData>.Instance.successData.ExitCommonEvent.Add(SavableSingleton<SaveData>.Instance.successData.EventID);
            SavableSingleton<SaveData>.Instance.successData.IsEvent = true;
        }
        else
        {
            // With no flagged or common events left, the check is spent and no scene is loaded.
            return;
        }

        SavableSingleton<SaveData>.Instance.Save();
        if (fade == true)
        {
            SceneLoder.Instance.FadeLoad("Event");
        }
        else
        {
            SceneManager.LoadScene("Event");
        }
    }
}

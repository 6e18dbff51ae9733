/*
 * Counts down the walk step allowance while the hero walks. Once it runs out, the code offers more
 * steps through a dialog and the select panel. If the player declines, LimitEnd gives egg 0 with a
 * monster picked by TamagoObject.SelectMosnter(0), records it in the save and opens the end panel.
 */
using UnityEngine;
using UnityEngine.UI;



public class TamagoLimitPanel : MonoBehaviour
{
    public Text limitText;

    /// <summary>
    /// This flag latches the out-of-steps branch so it fires once; LimitReset clears it after steps
    /// are bought.
    /// </summary>
    bool isEnd;

    void Update()
    {
        CalkLimit();
    }

    public void Init()
    {
        // The cast truncates, so 37.8 remaining steps show as 37.
        limitText.text = "残り歩数" + (int)SavableSingleton<SaveData>.Instance.tamagoData.walkLimit;
        gameObject.SetActive(true);
    }

    public void CalkLimit()
    {
        // This runs every frame from Update. On the first frame at or below zero it shows the end
        // text, opens the touch point's panel state and schedules LimitSelect one second later by
        // name.
        if (SavableSingleton<SaveData>.Instance.tamagoData.walkLimit <= 0 && !isEnd)
        {
            isEnd = true;


            limitText.text = "終了！";

            Hero.s_hero.touchPoint.OpenSomeThingPanel();

            Invoke("LimitSelect",1);
            return;
        }

        if (TouchPoint.isHeroWalking)
        {
            // The allowance drops by ten steps per second of walking, so an allowance of 100 lasts
            // ten seconds of movement.
            SavableSingleton<SaveData>.Instance.tamagoData.walkLimit -= Time.deltaTime * 10;
            limitText.text = "残り歩数" + (int)SavableSingleton<SaveData>.Instance.tamagoData.walkLimit;
        }
        
    }

    public void LimitReset()
    {
        isEnd = false;
        limitText.text = "残り歩数" + (int)SavableSingleton<SaveData>.Instance.tamagoData.walkLimit;
    }

    void LimitSelect()
    {
        WindowControl.Instance.ShowWindowAndCharacter(OpenAddLimitPanel, "ミーナ", "Assistant/01", new string[] { "あらあら、散策歩数を使い切ってしまいました！\nタマゴ協会と交渉することで\nまだ散策できるみたいですよ？" });
    }

    void OpenAddLimitPanel()
    {
        TamagoCanvas.s_TamagoCanvas.tamagoLimitSelectPanel.PanelInit();
    }


    public void LimitEnd()
    {
        
        SavableSingleton<SaveData>.Instance.tamagoData.nowGotTamago = 0;

        SavableSingleton<SaveData>.Instance.tamagoData.nowGotMonster = TamagoObject.SelectMosnter(0);

        // Builds the hatched monster's data and default name before saving, so the end panel and
        // the next scene can read them.
        SavableSingleton<SaveData>.Instance.successData.MonsterData = new Model.MonsterData(SavableSingleton<SaveData>.Instance.tamagoData.nowGotMonster);
        SavableSingleton<SaveData>.Instance.successData.MonsterData.Name = TamagoCanvas.s_TamagoCanvas.monsterTable.All[SavableSingleton<SaveData>.Instance.tamagoData.nowGotMonster].MonsterName;

        SavableSingleton<SaveData>.Instance.isTraining = true;

        // Counts the egg under number 0 and the monster under its table index, and adds one to the
        // running total.
        SavableSingleton<SaveData>.Instance.tamagoData.tamagoGotList[0]++;
        SavableSingleton<SaveData>.Instance.tamagoData.monsterGotList[SavableSingleton<SaveData>.Instance.tamagoData.nowGotMonster]++;
        SavableSingleton<SaveData>.Instance.tamagoData.totalGotTamagoCount++;




        SavableSingleton<SaveData>.Instance.Save();

        // The end panel opens only after this dialog closes, through the OpenEndPanel callback.
        WindowControl.Instance.ShowWindowAndCharacter(OpenEndPanel, "アシスタント", "Assistant/01", new string[] { "あらあら、仕方ありませんね。特別に私が拾ったタマゴをあげますね。今回はそのタマゴを孵化させて育てましょう！" });




    }

    void OpenEndPanel()
    {
        TamagoCanvas.s_TamagoCanvas.tamagoEndPanel.Init();
        CloseLimitPanel();
    }

    void CloseLimitPanel()
    {
        gameObject.SetActive(false);
    }
}

/*
 * Supplies the assistant character's dialogue for the tutorial, weekly farm talk, tournaments and
 * the ending. Each method builds its pages and passes them to
 * WindowControl.ShowWindowAndCharacter, always with the same speaker name and portrait path. Text
 * is built as one string in which '#' marks a page break, and it is split just before display.
 * Which lines appear depends on the SaveData singleton: season, week, day, ranking and selected
 * tournament. AssistantTalk also writes event correction factors back into that save data, and the
 * tutorial steps limit which menu button can be pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharaTalkManager
{
    /// <summary>
    /// Weekly lines chosen by position: AssistantTalk draws from the first five and
    /// TounamentBeforeTalk uses the last. The monster name in the second entry is joined in once,
    /// when the static instance is built, so it reflects the save data at that moment.
    /// </summary>
    public string[] talkList = new string[] {
        "今週は天気の良い日がつづくみたいです\nお昼寝にはもってこいですね",
        "今週も" + SavableSingleton<SaveData>.Instance.successData.MonsterData.Name + "ちゃんの調子は良さそうです。\nトレーニングが捗りそうですね",
        "今週もいつも通り平和な一週間になりそうですね",
        "たまにはいろんなところにお出かけをしてみるのも良いかもしれませんね\nもしかしたら何か良いことがあるかもしれませんよ",
        "今週も一週間頑張りましょう！",
        "育成終了時の文章を書きます。",
        "今日は週に一度のモンスター大会の日ですね！\n優勝して、まだまだこの子を育てましょうね！"
    };

    /// <summary>
    /// Created together with the type, so the field initializer above runs the first time the class
    /// is touched.
    /// </summary>
    private static CharaTalkManager instance = new CharaTalkManager();
    public static CharaTalkManager Instance { get { return instance; } }
    /// <summary>
    /// イントロダクションのセリフ
    /// </summary>
    public void TutorialTalk()
    {
        // Stays empty unless a case below adds text; the length check before display then skips
        // the window entirely.
        string talk = string.Empty;
        //チュートリアル
        if (SavableSingleton<SaveData>.Instance.successData.Season == Model.Section.Tamago
            && SavableSingleton<SaveData>.Instance.successData.Week == 1
            && !SavableSingleton<SaveData>.Instance.successData.IsPVP)
        {
            // An exp of 0 gets the four-step walkthrough over days 0 to 3; any other value gets a
            // short greeting on day 0 only.
            if (SavableSingleton<SaveData>.Instance.heroData.exp == 0)
            {
                switch (SavableSingleton<SaveData>.Instance.successData.DayOfTheWeek)
                {
                    case 0:
                    // Each step leaves a single menu button clickable, matching the action the
                    // text asks for; day 3 makes no call, so the buttons keep whatever state they
                    // already had.
                    ButtonRestriction("ButtonTest");
                    talk += "ふぅ～。タマゴ探し疲れましたね！いい子が生まれて良かったです！#";
                    talk += "そして！ここがモンスターを育てるファームです！#";
                    talk += "まずはトレーニングボタンを押してモンスターにトレーニングの指示をしてあげましょう！";
                    break;
                    case 1:
                    ButtonRestriction("Rest");
                    talk += "その調子です！#";
                    talk += "トレーニングをするとモンスターのステータスが上昇します！#";
                    talk += "しかし練習を行うとモンスターの体力が減ってしまいます。#";
                    talk += "なので今度は休ませてあげてみましょう！";
                    break;
                    case 2:
                    ButtonRestriction("GoOut");
                    talk += "完璧です！#";
                    talk += "疲れがたまるとトレーニングの失敗率がどんどん上がってしまいます。#";
                    talk += "なので適度に休ませて上げるように心がけましょう！#";
                    talk += "疲れも取れたところで今度は気分転換にお外に出かけてみましょう！";
                    break;
                    case 3:
                    talk += "気分転換はできましたか？#";
                    talk += "外に出かけるといろいろな人たちからアドバイスが聞けたり色々良いことが起きるかもしれません。#";
                    talk += "暇があれば積極的にお出かけしてみると良いと思います！#";
                    talk += "私からの基本的な説明は以上です！#";
                    talk += "毎週日曜日に魔王を決める大会が開かれます。#";
                    talk += "そこで勝ち抜けるようにモンスターをどんどん育成していきましょう！";
                    break;
                }
            }
            else
            {
                switch (SavableSingleton<SaveData>.Instance.successData.DayOfTheWeek)
                {
                    case 0:
                    talk += "ふぅ～。タマゴ探し疲れましたね！いい子が生まれて良かったです！#";
                    talk += "さぁ、今回も一緒に最強のモンスターを育てましょう！";
                    break;
                    default:
                    break;
                }
            }
        }
        // Outside the tutorial conditions, or on a day with no case, no window is opened.
        if (talk.Length < 1) return;
        // Splitting on '#' turns the joined text into pages, e.g. day 1 yields four pages; the
        // null callback means nothing runs after the last page.
        WindowControl.Instance.ShowWindowAndCharacter(null, "ミーナ", "Assistant/01", talk.Split('#'));
    }
    /// <summary>
    /// プレイ中のセリフ
    /// </summary>
    public void AssistantTalk(TextController.EndCallback endMethod)
    {
        // Both corrections are reset to 1.0 on every call, so a bonus from an earlier week does
        // not carry over.
        SavableSingleton<SaveData>.Instance.successData.EventCorrection = 1.0f;
        SavableSingleton<SaveData>.Instance.successData.EventCorrectionRest = 1.0f;
        // The integer Random.Range excludes its upper bound: with seven entries this is Range(0,
        // 5), giving 0 to 4, so the last two entries are never picked here.
        int talkIndex = Random.Range(0, Instance.talkList.Length - 2);
        // Index 1 raises EventCorrection to 1.5 and index 0 sets EventCorrectionRest to 1.2;
        // indices 2 to 4 leave both at 1.0.
        if (talkIndex == 1) { SavableSingleton<SaveData>.Instance.successData.EventCorrection += 0.5f; }
        if (talkIndex == 0) { SavableSingleton<SaveData>.Instance.successData.EventCorrectionRest = 1.2f; }
        WindowControl.Instance.ShowWindowAndCharacter(endMethod, "ミーナ", "Assistant/01", new string[]{"こんにちは！", talkList[talkIndex]});
    }
    /// <summary>
    /// エンディングのスクリプト
    /// </summary>
    public void AssistantEndTalk(TextController.EndCallback endMethod)
    {
        WindowControl.Instance.ShowWindowAndCharacter(endMethod, "ミーナ", "Assistant/01", new string[]{"お疲れ様です！", "見事な戦いっぷりでした！", "ひとまずここでゲームクリアですが実は大会に参加していない強敵もいるので今度は是非探してみてくださいね！"});
    }

    /// <summary>
    /// 負け時のスクリプト
    /// </summary>
    public void RetireTalk(TextController.EndCallback endMethod)
    {
        WindowControl.Instance.ShowWindowAndCharacter(endMethod,"ミーナ", "Assistant/01", new string[] { "お疲れさまでした。\n負けてしまいましたね……。", "今は勝てなくてもモンスターを育てるほどブリーダーとしてのレベルが上がっていきます！", "レベルが上がると色々なモンスターに出会えたり、モンスターが育ちやすくなっていきます！", "なのでどんどん育成して立派な魔王になれるように頑張りましょう！" });
    }
    /// <summary>
    /// 大会会場でのセリフ
    /// </summary>
    public void TounamentBeforeTalk(TextController.EndCallback endMethod)
    {

        // Always the final list entry, the tournament-day line.
        WindowControl.Instance.ShowWindowAndCharacter(endMethod, "ミーナ", "Assistant/01", new string[] { "こんにちは！", talkList[talkList.Length - 1] });
    }
    /// <summary>
    /// 大会終了時のセリフ
    /// </summary>
    public void TounamentTalk(TextController.EndCallback endMethod)
    {
        // Default text is only a rank suffix; cases 2 to 4 put the label and rank number in front
        // of it, and a ranking with no case shows it unchanged.
        string talk = "位でしたね……#あまり落ち込まず、次はもっと上に行けるように頑張りましょう！";
        switch (SavableSingleton<SaveData>.Instance.successData.Ranking)
        {
            // Ranking 0 is treated as an interrupted tournament; both event flags are cleared so
            // no event or event battle stays marked as running.
            case 0:
            talk = "大会中に電源が落ちてしまったみたいですね……\n次からは気を付けてくださいね！";
            SavableSingleton<SaveData>.Instance.successData.IsEvent = false;
            SavableSingleton<SaveData>.Instance.successData.IsEventBattle = false;
            break;
            case 1:
            // First place gets the prize text for the selected tournament tier.
            talk = RankTalk();
            // The flag is cleared as soon as it is read, so the level-up lines appear only once.
            if (IkuseiDataManager.Instance.IsPlayerLvUP)
            {
                IkuseiDataManager.Instance.IsPlayerLvUP = false;
                talk += "#そして" + SavableSingleton<SaveData>.Instance.userName + "さんのブリーダーとしてのレベルが上がったようですよ！#これで今まで行けなかったようなところにもタマゴを探しに行けるかもしれませんね！";
            }
            break;
            case 2:
            case 3:
            case 4:
            // E.g. Ranking 3 gives "大会の結果は3位でしたね……" and then a second page after the '#'.
            talk = "大会の結果は" + SavableSingleton<SaveData>.Instance.successData.Ranking + talk;
            break;
        }
        WindowControl.Instance.ShowWindowAndCharacter(endMethod, "ミーナ", "Assistant/01", talk.Split('#'));
    }

    /// <summary>
    /// 優勝時のセリフ
    /// </summary>
    public string RankTalk()
    {
        // Stays empty for tiers outside 0 to 7, so first place in such a tier shows an empty page.
        string result = string.Empty;

        // Tiers 0 to 7 run from G to S rank; the prize grows by 500G per tier up to B, A repeats
        // 3000G, and S replaces the prize line with extra victory pages.
        switch (SavableSingleton<SaveData>.Instance.successData.SelectTournament)
        {
            case 0:
            result = "Gランク大会優勝おめでとうございます！";
            result += "\n賞金として500Gをいただきました。#";
            result += "次も優勝できるように頑張りましょうね！";
            break;
            case 1:
            result = "Fランク大会優勝おめでとうございます！";
            result += "\n賞金として1000Gをいただきました。#";
            result += "次も優勝できるように頑張りましょうね！";
            break;
            case 2:
            result = "Eランク大会優勝おめでとうございます！";
            result += "\n賞金として1500Gをいただきました。#";
            result += "次も優勝できるように頑張りましょうね！";
            break;
            case 3:
            result = "Dランク大会優勝おめでとうございます！";
            result += "\n賞金として2000Gをいただきました。#";
            result += "次も優勝できるように頑張りましょうね！";
            break;
            case 4:
            result = "Cランク大会優勝おめでとうございます！";
            result += "\n賞金として2500Gをいただきました。#";
            result += "次も優勝できるように頑張りましょうね！";
            break;
            case 5:
            result = "Bランク大会優勝おめでとうございます！";
            result += "\n賞金として3000Gをいただきました。#";
            result += "次も優勝できるように頑張りましょうね！";
            break;
            case 6:
            result = "Aランク大会優勝おめでとうございます！";
            result += "\n賞金として3000Gをいただきました。#";
            result += "次も優勝できるように頑張りましょうね！";
            break;
            case 7:
            result = "Sランク大会優勝おめでとうございます！";
            result += "\nすごいです！！ついに優勝です！#";
            result += "魔王ですよ！魔王！！わーーーーーい！#";
            result += "いつまでもついて行きますからね！";
            break;
            default:
            break;
        }
        return result;
    }
    /// <summary>
    /// Enables the menu-tagged button whose GameObject name equals the argument exactly and
    /// disables every other one.
    /// </summary>
    private void ButtonRestriction(string name)
    {
        // FindGameObjectsWithTag returns only active objects, so inactive buttons keep their
        // state.
        GameObject[] menuButtons = GameObject.FindGameObjectsWithTag("menuButton");
        foreach (GameObject button in menuButtons)
        {
            if (button.name == name) { button.GetComponent<Button>().interactable = true; }
            else { button.GetComponent<Button>().interactable = false; }
        }
    }
}

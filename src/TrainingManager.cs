/*
 * Builds the list of training buttons, previews a chosen training, and resolves one training turn
 * for the monster being raised. Training first rolls for failure against GetFailureRate, which
 * depends on stamina, the training's failure rate and the condition; on failure it applies
 * penalties, otherwise MakeCorrection and MakeBonus set the correction and bonus fields that
 * StatusChenge reads to raise each status named in the training's upValue. Both paths advance the
 * day and return their messages split on '#', also storing them in IkuseiDataManager. Disp and
 * ButtonColorChenge share buttonList and selectId to highlight the picked button.
 */
using Model;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TrainingManager
{
    /// <summary>
    /// Training buttons in creation order, so an index given to ButtonColorChenge matches a
    /// button's position here.
    /// </summary>
    private List<GameObject> buttonList = new List<GameObject>();
    /// <summary>
    /// Per-status growth multipliers from CSVLoader, reloaded into this static field whenever a
    /// TrainingManager is constructed and shared by every instance.
    /// </summary>
    private static MonsterCorMaster monsterCorData;
    public float eventCorrection;
    /// <summary>
    /// Product of item, condition and random factors, set by MakeCorrection before each successful
    /// turn and read by StatusChenge.
    /// </summary>
    private float correction;
    private TrainingLevelManager trainingLevelManager = new TrainingLevelManager();
    private int up;
    /// <summary>
    /// Index in buttonList of the highlighted button, starting at 0.
    /// </summary>
    private int selectId;
    /// <summary>
    /// Bonus level from 1 to 4, set by MakeBonus and scaling the hero-level term in StatusChenge.
    /// </summary>
    private int bonus;

    public TrainingManager()
    {
        monsterCorData = CSVLoader.Instance.GetMonsterCorData();
    }

    public void Disp()
    {
        // Start stays disabled until a button is picked, since TrainingSelect is what enables it.
        IkuseiUIManager.Instance.TrainingPanelView.StartButton.interactable = false;
        //初期化
        foreach (Transform childTransform in IkuseiUIManager.Instance.TrainingPanelView.RectContent.transform)
        {
            // Destroy takes effect at the end of the frame, so buttonList is cleared separately to
            // hold only the new buttons.
            GameObject.Destroy(childTransform.gameObject);
        }
        buttonList.Clear();

        int selectIndicater = 0;

        for (int i = 0; i < SavableSingleton<SaveData>.Instance.successData.MyTrainingList.Count; i++)
        {
            TrainingStruct trainingData = SavableSingleton<SaveData>.Instance.successData.MyTrainingList[i];

            // One button per entry of MyTrainingList, in list order.
            GameObject tmpButton = Object.Instantiate(IkuseiUIManager.Instance.TrainingPrefab);
            buttonList.Add(tmpButton);
            // trainingData is declared inside the loop, so each listener keeps its own training
            // number.
            tmpButton.GetComponent<Button>().onClick.AddListener(() => ButtonTapManager.Instance.TrainingSelect(trainingData.trainingNo));
            // selectIndicater lives outside the loop, so it is copied into tmpId for the closure
            // to keep this button's own index.
            int tmpId = selectIndicater;
            tmpButton.GetComponent<Button>().onClick.AddListener(() => ButtonColorChenge(tmpId));
            selectIndicater++;

            tmpButton.transform.Find("ImageBG/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>(trainingData.imagePass);
            tmpButton.transform.Find("TraningName").GetComponent<Text>().text = trainingData.trainingName;
            // The failure rate is shown as a truncated percentage, e.g. 0.4 shows 40 and 0.037
            // shows 3.
            tmpButton.transform.Find("FailedRate").GetComponent<Text>().text = "失敗率" + (int)(GetFailureRate(trainingData.trainingNo) * 100) + "%";
            SetStatus(tmpButton, trainingData);
            //説明欄の反映はボタン選択時

            tmpButton.transform.SetParent(IkuseiUIManager.Instance.TrainingPanelView.RectContent.transform, false);
        }

        //説明文初期化
        IkuseiUIManager.Instance.TrainingPanelView.ErrorText.text = string.Empty;
        IkuseiUIManager.Instance.TrainingPanelView.UpText.text = string.Empty;
        IkuseiUIManager.Instance.TrainingPanelView.DownText.text = string.Empty;
        IkuseiUIManager.Instance.TrainingPanelView.DescriptionText.text = string.Empty;

        IkuseiUIManager.Instance.TrainingPanelView.gameObject.SetActive(true);
    }

    public void TrainingSelect(int no)
    {
        IkuseiUIManager.Instance.TrainingPanelView.StartButton.interactable = true;
        // Structs.trainingStructs is indexed by the training number, so that number must be a
        // valid index into the array.
        IkuseiUIManager.Instance.TrainingPanelView.DescriptionText.text = Structs.trainingStructs[no].description;
        IkuseiUIManager.Instance.TrainingPanelView.ErrorText.text = "失敗率" + (int)(GetFailureRate(no) * 100) + "%";
        IkuseiUIManager.Instance.TrainingPanelView.UpText.text = "上昇:" + GetUPStatusPreview(Structs.trainingStructs[no].upValue);
        IkuseiUIManager.Instance.TrainingPanelView.DownText.text = "減少:体力";

        IkuseiDataManager.Instance.TrainingSelectNo = no;
    }

    /// <summary>
    /// はじめに呼んでね
    /// </summary>
    /// <param name="trainingNo"></param>
    public string[] Training(int trainingNo)
    {
        // bonus and up are reset at the start of each turn so nothing carries over from the
        // previous call.
        bonus = 0;
        up = 0;
        string tmpText = string.Empty;//返す文字列格納
        MonsterData monsterData = SavableSingleton<SaveData>.Instance.successData.MonsterData;

        //ボタン押せなくして
        IkuseiUIManager.Instance.MainButtonSetInteractable(false);

        // On failure stamina is still spent, ConditionDown(1) lowers the condition, Trust falls by
        // 5, and no status rises.
        if (FailureCheck(trainingNo))
        {//失敗したなら
            //体力減少
            SavableSingleton<SaveData>.Instance.successData.Stamina = Mathf.Max(0, SavableSingleton<SaveData>.Instance.successData.Stamina - Structs.trainingStructs[trainingNo].downStumina);

            //調子ダウン
            ConditionManager.Instance.ConditionDown(1);

            //信頼値減少
            SavableSingleton<SaveData>.Instance.successData.Trust -= 5;

            // The day advances on both paths before the item-correction check reads
            // ItemCorrectionTurn.
            IkuseiManager.Instance.DayAdvance();

            IkuseiDataManager.Instance.TrainingResult = false;

            // Condition is read after ConditionDown, so the message shows the lowered value; '#'
            // separates message lines.
            tmpText = monsterData.Name + "の練習は失敗した。#" + monsterData.Name + "の調子が" + SavableSingleton<SaveData>.Instance.successData.Condition + "になった。";
            // Resets the item multiplier to 1 once its turn count is 0, adding the message only
            // when the value actually changes.
            if (SavableSingleton<SaveData>.Instance.successData.ItemCorrectionTurn == 0 && SavableSingleton<SaveData>.Instance.successData.ItemCorrection != 1f)
            {
                SavableSingleton<SaveData>.Instance.successData.ItemCorrection = 1f;
                tmpText += "#モンスターの育生効率が元に戻ったようだ";
            }

            // Failure plays the training's animation name with Error appended, as "monster@" +
            // animationName + "Error".
            IkuseiUIManager.Instance.MonsterGameObj.transform.root.GetComponent<Animator>().Play("monster@" + Structs.trainingStructs[trainingNo].animationName + "Error");
            // The split array is both stored in IkuseiDataManager and returned, one message per
            // element.
            IkuseiDataManager.Instance.TrainingResultText = tmpText.Split('#');
            return tmpText.Split('#');
        }

        //体力減少
        SavableSingleton<SaveData>.Instance.successData.Stamina = Mathf.Max(0, SavableSingleton<SaveData>.Instance.successData.Stamina - Structs.trainingStructs[trainingNo].downStumina);
        // Stamina is spent the same way on success, kept at 0 or above by Mathf.Max.
        IkuseiDataManager.Instance.TrainingResult = true;

        //トレーニングアニメーション再生
        IkuseiUIManager.Instance.MonsterGameObj.transform.root.GetComponent<Animator>().Play("monster@" + Structs.trainingStructs[trainingNo].animationName);

        int vitStatus = 0;//体力上昇値用

        //補正とボーナスを決める
        MakeCorrection();
        MakeBonus(trainingNo);//ボーナス加算

        //ステータスをあげる
        tmpText += StatusUp(Structs.trainingStructs[trainingNo].upValue);

        //上昇値格納後に体力増減たしさん
        if (vitStatus > 0 && SavableSingleton<SaveData>.Instance.successData.MaxStamina <= 150.0f)
        {
            StatusManager.Instance.StatusUp(vitStatus, StatusKind.STAMINA);
            tmpText += "#体力の上限が" + vitStatus + "上がった。";
        }
        tmpText += "#体力が少し減った。";
        IkuseiManager.Instance.DayAdvance();
        if (SavableSingleton<SaveData>.Instance.successData.ItemCorrectionTurn == 0 && SavableSingleton<SaveData>.Instance.successData.ItemCorrection != 1f)
        {
            SavableSingleton<SaveData>.Instance.successData.ItemCorrection = 1f;
            tmpText += "#モンスターの育生効率が元に戻ったようだ";
        }
        // Updates the stamina bar on the object named Hpver to the reduced stamina.
        GameObject.Find("Hpver").GetComponent<VerControl>().SetValue(SavableSingleton<SaveData>.Instance.successData.Stamina);
        IkuseiDataManager.Instance.TrainingResultText = tmpText.Split('#');
        return tmpText.Split('#');
    }

    private string StatusUp(string upValue)
    {
        string output = string.Empty;
        // upValue holds entries separated by "[+]", each "STAT|amount", e.g. "ATK|3[+]DEF|1"
        // raises attack with amount 3 and defense with amount 1.
        string[] entries = upValue.Split(new string[] { "[+]" }, System.StringSplitOptions.None);
        foreach (string entry in entries)
        {
            // Each entry's message ends with a newline; an unknown stat name gives an empty
            // message but still adds the newline.
            output += StatusChenge(entry.Split('|')) + "\n";
        }

        return output;
    }
    public string GetUPStatusPreview(string upValue)
    {
        string output = string.Empty;
        string[] entries = upValue.Split(new string[] { "[+]" }, System.StringSplitOptions.None);
        foreach (string entry in entries)
        {
            // The preview lists only the stat names, e.g. "ATK|3[+]DEF|1" gives "ATK DEF ".
            output += entry.Split('|')[0] + " ";
        }

        return output;
    }

    private void MakeBonus(int trainingNo)
    {
        // Starts at 1 and gains one for the demanded training and one each for Trust above 20 and
        // above 40, so it ranges from 1 to 4.
        bonus = 1;
        //お気に入りボーナス
        if (Structs.trainingStructs[trainingNo].trainingName == SavableSingleton<SaveData>.Instance.successData.MonsterDemand.trainingName)
        {
            // Trust rises before the Trust checks, so a Trust of 20 becomes 21 and already earns
            // the first Trust bonus.
            SavableSingleton<SaveData>.Instance.successData.Trust += 1;
            bonus += 1;
        }

        //信頼度ボーナス
        if (SavableSingleton<SaveData>.Instance.successData.Trust > 20)
        {
            bonus += 1;
        }
        if (SavableSingleton<SaveData>.Instance.successData.Trust > 40)
        {
            bonus += 1;
        }
    }

    /// <param name="data">上昇値の情報</param>
    /// <returns>上昇したかどうか？ないなら成功回数的な</returns>
    private string StatusChenge(string[] data)
    {
        int statusValue = 0;//増減値格納用
        string outputString = string.Empty;
        // heroLevelCor is a float, so its terms are not rounded before the total is truncated.
        float heroLevelCor = SavableSingleton<SaveData>.Instance.heroData.HeroLevelCor();

        // Each case uses one formula: (training level / 2 + 1 + amount) × correction × the
        // monster's multiplier for that stat, plus heroLevelCor / 2 and heroLevelCor / 5 per bonus
        // point, truncated to int; only HP is then multiplied by 10 and randomised. data[1] must
        // parse as an integer, or int.Parse throws.
        switch (data[0])
        {
            case "HP":
                // Example: level 4, amount 3, correction 1.1, Hp cor 1.0, heroLevelCor 10, bonus 2
                // gives (2+1+3)*1.1 = 6.6, plus 5, plus 2*2 = 15.6, truncated to 15. Multiplied by
                // 10 that is 150, and the dice then make it 140 to 159.
                statusValue = (int)((((trainingLevelManager.GetTrainingLevel((int)Define.TRAINING.TYPE.体力) / 2) + 1 + int.Parse(data[1])) * correction * monsterCorData.Hp) + heroLevelCor / 2 + (heroLevelCor / 5) * bonus);
                statusValue *= 10;
                // Random.Range with int bounds excludes 20, so dice is 0 to 19 and the gain shifts
                // by -10 to +9.
                int dice = Random.Range(0, 20);
                statusValue = statusValue - 10 + dice;
                // A gain of 0 or less becomes 1, so the gain is at least 1 unless the cap below
                // lowers it.
                statusValue = statusValue <= 0 ? 1 : statusValue;
                if (ConstData.MAXHP < SavableSingleton<SaveData>.Instance.successData.MonsterData.Hp + statusValue)
                {//最大値超えてたら最大値に
                    // The gain is cut to the room left, so the stat lands exactly on its maximum;
                    // a stat already at its maximum gets 0.
                    statusValue = ConstData.MAXHP - SavableSingleton<SaveData>.Instance.successData.MonsterData.Hp;
                }
                SavableSingleton<SaveData>.Instance.successData.MonsterData.Hp = (SavableSingleton<SaveData>.Instance.successData.MonsterData.Hp + statusValue);
                outputString = SavableSingleton<SaveData>.Instance.successData.MonsterData.Name + "はHPが" + statusValue + "上がった。";
                // The training count message from TrainingLevelManager is appended to this stat's
                // message.
                outputString += trainingLevelManager.TrainingCountUp((int)Define.TRAINING.TYPE.体力);
                break;

            case "ATK":
                // Example: level half 1, amount 2, correction 1.2, Atk multiplier 1.0,
                // heroLevelCor 10 and bonus 1 give (1+1+2)×1.2 = 4.8, plus 5, plus 2 = 11.8,
                // truncated to 11.
                statusValue = (int)(((trainingLevelManager.GetTrainingLevel((int)Define.TRAINING.TYPE.筋力) / 2) + 1 + int.Parse(data[1])) * correction * monsterCorData.Atk + heroLevelCor / 2 + (heroLevelCor / 5) * bonus);
                statusValue = statusValue <= 0 ? 1 : statusValue;
                if (ConstData.MAXATK < SavableSingleton<SaveData>.Instance.successData.MonsterData.Atk + statusValue)
                {//最大値超えてたら最大値に
                    statusValue = ConstData.MAXATK - SavableSingleton<SaveData>.Instance.successData.MonsterData.Atk;
                }
                SavableSingleton<SaveData>.Instance.successData.MonsterData.Atk += statusValue;
                outputString = SavableSingleton<SaveData>.Instance.successData.MonsterData.Name + "は攻撃力が" + statusValue + "上がった。";
                outputString += trainingLevelManager.TrainingCountUp((int)Define.TRAINING.TYPE.筋力);
                break;

            case "DEF":
                statusValue = (int)(((trainingLevelManager.GetTrainingLevel((int)Define.TRAINING.TYPE.守備) / 2) + 1 + int.Parse(data[1])) * correction * monsterCorData.Def + heroLevelCor / 2 + (heroLevelCor / 5) * bonus);
                statusValue = statusValue <= 0 ? 1 : statusValue;
                // Defense is capped by MAXDIF, which SetStatus also uses as the bar maximum.
                if (ConstData.MAXDIF < SavableSingleton<SaveData>.Instance.successData.MonsterData.Def + statusValue)
                {//最大値超えてたら最大値に
                    statusValue = ConstData.MAXDIF - SavableSingleton<SaveData>.Instance.successData.MonsterData.Def;
                }
                SavableSingleton<SaveData>.Instance.successData.MonsterData.Def += statusValue;
                outputString = SavableSingleton<SaveData>.Instance.successData.MonsterData.Name + "は守備力が" + statusValue + "上がった。";
                outputString += trainingLevelManager.TrainingCountUp((int)Define.TRAINING.TYPE.守備);
                break;

            case "SPEED":
                statusValue = (int)(((trainingLevelManager.GetTrainingLevel((int)Define.TRAINING.TYPE.素早さ) / 2) + 1 + int.Parse(data[1])) * correction * monsterCorData.Speed + heroLevelCor / 2 + (heroLevelCor / 5) * bonus);
                statusValue = statusValue <= 0 ? 1 : statusValue;
                if (ConstData.MAXSPEED < SavableSingleton<SaveData>.Instance.successData.MonsterData.Speed + statusValue)
                {//最大値超えてたら最大値に
                    statusValue = ConstData.MAXSPEED - SavableSingleton<SaveData>.Instance.successData.MonsterData.Speed;
                }
                SavableSingleton<SaveData>.Instance.successData.MonsterData.Speed += statusValue;
                outputString = SavableSingleton<SaveData>.Instance.successData.MonsterData.Name + "は素早さが" + statusValue + "上がった。";
                outputString += trainingLevelManager.TrainingCountUp((int)Define.TRAINING.TYPE.素早さ);
                break;

            case "WIS":
                statusValue = (int)(((trainingLevelManager.GetTrainingLevel((int)Define.TRAINING.TYPE.賢さ) / 2) + 1 + int.Parse(data[1])) * correction * monsterCorData.Wis + heroLevelCor / 2 + (heroLevelCor / 5) * bonus);
                statusValue = statusValue <= 0 ? 1 : statusValue;
                if (ConstData.MAXWIS < SavableSingleton<SaveData>.Instance.successData.MonsterData.Wis + statusValue)
                {//最大値超えてたら最大値に
                    statusValue = ConstData.MAXWIS - SavableSingleton<SaveData>.Instance.successData.MonsterData.Wis;
                }
                SavableSingleton<SaveData>.Instance.successData.MonsterData.Wis += statusValue;
                outputString = SavableSingleton<SaveData>.Instance.successData.MonsterData.Name + "は賢さが" + statusValue + "上がった。";
                outputString += trainingLevelManager.TrainingCountUp((int)Define.TRAINING.TYPE.賢さ);
                break;

            case "ACC":
                statusValue = (int)(((trainingLevelManager.GetTrainingLevel((int)Define.TRAINING.TYPE.命中率) / 2) + 1 + int.Parse(data[1])) * correction * monsterCorData.Acc + heroLevelCor / 2 + (heroLevelCor / 5) * bonus);
                statusValue = statusValue <= 0 ? 1 : statusValue;
                if (ConstData.MAXACC < SavableSingleton<SaveData>.Instance.successData.MonsterData.Acc + statusValue)
                {//最大値超えてたら最大値に
                    statusValue = ConstData.MAXACC - SavableSingleton<SaveData>.Instance.successData.MonsterData.Acc;
                }
                SavableSingleton<SaveData>.Instance.successData.MonsterData.Acc += statusValue;
                outputString = SavableSingleton<SaveData>.Instance.successData.MonsterData.Name + "は命中率が" + statusValue + "上がった。";
                outputString += trainingLevelManager.TrainingCountUp((int)Define.TRAINING.TYPE.命中率);
                break;

            case "EVA":
                statusValue = (int)(((trainingLevelManager.GetTrainingLevel((int)Define.TRAINING.TYPE.回避率) / 2) + 1 + int.Parse(data[1])) * correction * monsterCorData.Eva + heroLevelCor / 2 + (heroLevelCor / 5) * bonus);
                statusValue = statusValue <= 0 ? 1 : statusValue;
                if (ConstData.MAXEVA < SavableSingleton<SaveData>.Instance.successData.MonsterData.Eva + statusValue)
                {//最大値超えてたら最大値に
                    statusValue = ConstData.MAXEVA - SavableSingleton<SaveData>.Instance.successData.MonsterData.Eva;
                }
                SavableSingleton<SaveData>.Instance.successData.MonsterData.Eva += statusValue;
                outputString = SavableSingleton<SaveData>.Instance.successData.MonsterData.Name + "は回避率が" + statusValue + "上がった。";
                outputString += trainingLevelManager.TrainingCountUp((int)Define.TRAINING.TYPE.回避率);
                break;
        }

        return outputString;
    }

    /// <summary>
    /// 補正を決める
    /// </summary>
    private void MakeCorrection()
    {
        //補正 = アイテムによる補正 * 調子による補正 * 乱数(1-1.3)
        correction = SavableSingleton<SaveData>.Instance.successData.ItemCorrection
            * ConditionManager.Instance.GetConditionCorrection()
            * Random.Range(1, 1.3f);
    }

    /// <summary>
    /// 失敗判定
    /// </summary>
    /// <returns>失敗したらtrue</returns>
    /// <param name="trainingNo"></param>
    public bool FailureCheck(int trainingNo)
    {
        //0-1の乱数
        float roll = Random.Range(0f, 1f);

        // Random.Range(0f, 1f) includes 1, and a roll at or below the rate counts as failure, so a
        // rate of 1 always fails.
        if (roll > GetFailureRate(trainingNo))
        {
            return false;
        }
        return true;
    }

    public float GetFailureRate(int trainingNo)
    {
        // At 100 stamina or more no training can fail, whatever MaxStamina is.
        if (SavableSingleton<SaveData>.Instance.successData.Stamina >= 100.0f)
        {
            return 0.0f;
        }
        // Exactly 0 stamina always fails.
        if (SavableSingleton<SaveData>.Instance.successData.Stamina == 0)
        {
            return 1.0f;
        }


        // The ratio picks the band: below 0.3 the rate is 1 − ratio, below 0.55 it is (1 − ratio)
        // / 1.5, otherwise (1 − ratio) / 6. E.g. 40 of 100 gives 0.6 / 1.5 = 0.4, and 80 of 100
        // gives 0.2 / 6 ≈ 0.033.
        float staminaRatio = SavableSingleton<SaveData>.Instance.successData.Stamina / SavableSingleton<SaveData>.Instance.successData.MaxStamina;
        float tmpRate = 0.0f;
        if (staminaRatio < 0.3)
        {
            tmpRate = 1.0f - staminaRatio;
        }
        else if (staminaRatio < 0.55)
        {
            tmpRate = (1.0f - staminaRatio) / (1.3f + 0.2f);
        }
        else
        {
            tmpRate = (1.0f - staminaRatio) / (1.0f + 5.0f);
        }
        // The band rate is scaled by the training's own failureRate and the condition's factor,
        // then capped at 1 on return.
        tmpRate = tmpRate * Structs.trainingStructs[trainingNo].failureRate * ConditionManager.Instance.GetFailureRate();

        if (SavableSingleton<SaveData>.Instance.successData.Stamina >= 100.0f)
        {
            tmpRate = 0.0f;
        }
        return tmpRate >= 1.0f ? 1.0f : tmpRate;
    }

    private void SetStatus(GameObject button, TrainingStruct training)
    {
        float value = 0;
        float maxValue = 0;
        // Training numbers 0 to 6 map to HP, ATK, DEF, SPEED, WIS, ACC and EVA; any other number
        // leaves both values at 0.
        switch (training.trainingNo)
        {
            case 0:
                value = SavableSingleton<SaveData>.Instance.successData.MonsterData.Hp;
                maxValue = ConstData.MAXHP;
                break;
            case 1:
                value = SavableSingleton<SaveData>.Instance.successData.MonsterData.Atk;
                maxValue = ConstData.MAXATK;
                break;
            case 2:
                value = SavableSingleton<SaveData>.Instance.successData.MonsterData.Def;
                maxValue = ConstData.MAXDIF;
                break;
            case 3:
                value = SavableSingleton<SaveData>.Instance.successData.MonsterData.Speed;
                maxValue = ConstData.MAXSPEED;
                break;
            case 4:
                value = SavableSingleton<SaveData>.Instance.successData.MonsterData.Wis;
                maxValue = ConstData.MAXWIS;
                break;
            case 5:
                value = SavableSingleton<SaveData>.Instance.successData.MonsterData.Acc;
                maxValue = ConstData.MAXACC;
                break;
            case 6:
                value = SavableSingleton<SaveData>.Instance.successData.MonsterData.Eva;
                maxValue = ConstData.MAXEVA;
                break;
        }

        button.transform.Find("Status").GetComponent<Text>().text = value + "/" + maxValue;
        // The bar's x scale is the fraction of the maximum reached, e.g. 250 of 500 gives 0.5.
        button.transform.Find("Image/Bar").transform.localScale = new Vector3(value / maxValue, 1);
    }

    /// <summary>
    /// Idで受け取ってリストとリストを素早く検索して色かえる
    /// </summary>
    private void ButtonColorChenge(int id)
    {
        // The old highlight is cleared before the new one is set; the first click clears index 0,
        // where selectId starts.
        buttonList[selectId].GetComponent<Image>().color = IkuseiUIManager.Instance.NormalColor;
        buttonList[id].GetComponent<Image>().color = IkuseiUIManager.Instance.SelectColor;
        selectId = id;
    }
}

/*
 * Turns the monster's saved condition into training multipliers and moves it up or down,
 * refreshing the condition display after each change. Every method reads SaveData at call time, so
 * results follow the latest stored condition.
 */
using UnityEngine;
using Model;

public class ConditionManager

{
    private static ConditionManager instance;
    public ConditionManager() { }
    /// <summary>
    /// Created on first access.
    /// </summary>
    public static ConditionManager Instance
    {
        get
        {
            if (instance != null) { return instance; }
            instance = new ConditionManager();
            return instance;
        }
    }   
    public float GetConditionCorrection()
    {
        // Ranges from 0.5 for the worst condition to 1.5 for the best; a value with no case keeps
        // 1.
        float result = 1;
        switch (SavableSingleton<SaveData>.Instance.successData.Condition)
        {
            case Condition.絶不調:
            result = 0.5f; break;
            case Condition.不調:
            result = 0.8f; break;
            case Condition.普通:
            result = 1.0f; break;
            case Condition.好調:
            result = 1.2f; break;
            case Condition.絶好調:
            result = 1.5f; break;
        }
        return result;
    }
    /// <summary>
    /// 失敗率の補正を計算
    /// </summary>
    public float GetFailureRate()
    {
        // Runs the opposite way to the correction: the worst condition raises the rate to 1.25 and
        // the best lowers it to 0.75.
        float result = 1;
        switch (SavableSingleton<SaveData>.Instance.successData.Condition)
        {
            case Condition.絶不調:
            result = 1.25f; break;
            case Condition.不調:
            result = 1.2f; break;
            case Condition.普通:
            result = 1.0f; break;
            case Condition.好調:
            result = 0.8f; break;
            case Condition.絶好調:
            result = 0.75f; break;
        }
        return result;
    }
    /// <summary>
    /// 調子を引数の数値分ダウンする
    /// </summary>
    public void ConditionDown(int i)
    {
        // Clamped at 0: condition 1 lowered by 3 stores 0 instead of a negative value.
        int conditionValue = ((int)SavableSingleton<SaveData>.Instance.successData.Condition - i < 0) ? 0 : (int)SavableSingleton<SaveData>.Instance.successData.Condition - i;
        SavableSingleton<SaveData>.Instance.successData.Condition = (Condition)conditionValue;
        IkuseiUIManager.Instance.UpdateCondition();
    }  
    /// <summary>
    /// 調子を引数の数値分アップする
    /// </summary>
    public void ConditionUp(int i)
    {
        // Clamped at 4: condition 3 raised by 2 gives 5, which is over 3, so 4 is stored;
        // condition 2 raised by 1 stores 3.
        int conditionValue = ((int)SavableSingleton<SaveData>.Instance.successData.Condition + i > 3) ? 4 : (int)SavableSingleton<SaveData>.Instance.successData.Condition + i;
        SavableSingleton<SaveData>.Instance.successData.Condition = (Condition)conditionValue;
        IkuseiUIManager.Instance.UpdateCondition();
    }
}

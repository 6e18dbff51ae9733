/*
 * Tracks a training level for each training type from saved counts. Every 10 completed trainings
 * add a level, counts stop rising at 1000, and levels are capped at 100. TrainingCountUp returns
 * announcement text when a count crosses a multiple of 10.
 */
using Model;

public class TrainingLevelManager
{
    public TrainingLevelManager()
    {

    }

    public int GetTrainingLevel(int trainingType)
    {
        // 1000 or more returns 100; below that the level is count / 10 + 1, so a count of 25 gives
        // 3 and 0 to 9 give 1.
        if (SavableSingleton<SaveData>.Instance.trainingCnt[trainingType] >= 1000)
        {
            return 100;
        }
        int result = SavableSingleton<SaveData>.Instance.trainingCnt[trainingType] / 10;
        if (result == 0)
        {
            return 1;
        }
        else
        {
            return result + 1;
        }
    }
    
    public string TrainingCountUp(int trainingType)
    {

        string levelUpText = string.Empty;

        if (SavableSingleton<SaveData>.Instance.trainingCnt[trainingType] < 1000)
        {
            SavableSingleton<SaveData>.Instance.trainingCnt[trainingType]++;
            int countInLevel = SavableSingleton<SaveData>.Instance.trainingCnt[trainingType] % 10;
            // True when the new count is a multiple of 10, for example 19 to 20 announces level 3.
            if (countInLevel == 0)
                levelUpText = "#" + Structs.trainingStructs[trainingType].ikuseiLvName + "のレベルが" + GetTrainingLevel(trainingType) + "になった。";
        }
        return levelUpText;
    }
  
    public void TrainingLevelUp(int trainingType,int upValue)
    {
        // Adds ten counts per level and does not clamp at 1000, although GetTrainingLevel still
        // returns at most 100.
        SavableSingleton<SaveData>.Instance.trainingCnt[trainingType] += 10 * upValue;
    }
}

/*
 * Picks a random training as the monster's demand, which the training bonus compares against,
 * unless the visitor event check flag is already set.
 */
using Model;
using UnityEngine;

public class MonsterCommunication
{
    public void Demand()
    {
        if (SavableSingleton<SaveData>.Instance.successData.IsVisitorEventCheck == true)
        {
            return;
        }

        var num = Random.Range(0, Structs.trainingStructs.Length);
        SavableSingleton<SaveData>.Instance.successData.MonsterDemand = Structs.trainingStructs[num];
    }
}

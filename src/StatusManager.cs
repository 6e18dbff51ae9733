using UnityEngine;
using Model;

/// <summary>
/// Raises (or, with a negative value, lowers) one stat of the monster being raised. The monster
/// stats stay within 0 and the caps in ConstData, the same caps TrainingManager uses; STAMINA
/// raises the stamina limit, and the current stamina never stays above it.
/// </summary>
public class StatusManager
{
    private static StatusManager instance;
    public StatusManager() { }
    public static StatusManager Instance
    {
        get
        {
            if (instance != null) { return instance; }
            instance = new StatusManager();
            return instance;
        }
    }

    /// <summary>
    /// value を kind のステータスに足す
    /// </summary>
    public void StatusUp(int value, StatusKind kind)
    {
        SuccessData successData = SavableSingleton<SaveData>.Instance.successData;
        MonsterData monsterData = successData.MonsterData;
        switch (kind)
        {
            case StatusKind.HP:
                monsterData.Hp = Mathf.Clamp(monsterData.Hp + value, 0, ConstData.MAXHP);
                break;
            case StatusKind.ATK:
                monsterData.Atk = Mathf.Clamp(monsterData.Atk + value, 0, ConstData.MAXATK);
                break;
            case StatusKind.DEF:
                monsterData.Def = Mathf.Clamp(monsterData.Def + value, 0, ConstData.MAXDIF);
                break;
            case StatusKind.SPEED:
                monsterData.Speed = Mathf.Clamp(monsterData.Speed + value, 0, ConstData.MAXSPEED);
                break;
            case StatusKind.WIS:
                monsterData.Wis = Mathf.Clamp(monsterData.Wis + value, 0, ConstData.MAXWIS);
                break;
            case StatusKind.ACC:
                monsterData.Acc = Mathf.Clamp(monsterData.Acc + value, 0, ConstData.MAXACC);
                break;
            case StatusKind.EVA:
                monsterData.Eva = Mathf.Clamp(monsterData.Eva + value, 0, ConstData.MAXEVA);
                break;
            case StatusKind.STAMINA:
                successData.MaxStamina = Mathf.Max(0f, successData.MaxStamina + value);
                successData.Stamina = Mathf.Min(successData.Stamina, successData.MaxStamina);
                break;
        }
    }
}

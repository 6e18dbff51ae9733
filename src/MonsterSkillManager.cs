/*
 * Applies a monster's skills during raising by changing its stats in place. PlayPassiveSkill walks
 * PassivSkillList in order and hands each skill to StatusUp, which multiplies or adds to the
 * single stat named by UpKind. PlayActiveSkill switches on each active skill's name.
 */
using Model;

public class MonsterSkillManager
{
    // コンストラクタ
    public MonsterSkillManager()
    {
    }

    /// <summary>
    /// 育成時のパッシブスキル再生
    /// </summary>
    public void PlayPassiveSkill(MonsterData monsterData)
    {
        // Skills apply in list order, and each one sees the previous result: Atk 100 with +10 then
        // ×1.5 ends at 165, while ×1.5 then +10 ends at 160.
        foreach (SkillMaster skill in monsterData.PassivSkillList)
        {
            StatusUp(skill, monsterData);
        }
    }

    /// <summary>
    /// 育成時のアクティブスキル再生
    /// </summary>
    public void PlayActiveSkill(MonsterData monsterData)
    {
        foreach (SkillMaster skill in monsterData.ActiveSkillList)
        {
            switch (skill.SkillName)
            {
                case Skill.逆境:
                    break;
                case Skill.自信過剰:
                    break;
            }
        }
    }

    /// <summary>
    /// 数値アップ
    /// </summary>
    /// <param name="skill"></param>
    /// <param name="monsterData"></param>
    private void StatusUp(SkillMaster skill, MonsterData monsterData)
    {
        // IsMagnification chooses between multiplying the stat and adding a flat bonus; an UpKind
        // that neither switch lists leaves every stat unchanged.
        if (skill.IsMagnification)
        {
            switch (skill.UpKind)
            {
                case StatusKind.HP:
                    monsterData.Hp = (int)(monsterData.Hp  * skill.UpValue);
                    break;
                case StatusKind.ATK:
                    // The product is cast to int, which truncates toward zero: Atk 55 with UpValue
                    // 1.1 gives about 60.5, stored as 60.
                    monsterData.Atk = (int)(monsterData.Atk * skill.UpValue);
                    break;
                case StatusKind.DEF:
                    monsterData.Def = (int)(monsterData.Def * skill.UpValue);
                    break;
                case StatusKind.SPEED:
                    monsterData.Speed = (int)(monsterData.Speed * skill.UpValue);
                    break;
                case StatusKind.WIS:
                    monsterData.Wis = (int)(monsterData.Wis * skill.UpValue);
                    break;
                case StatusKind.ACC:
                    monsterData.Acc = (int)(monsterData.Acc * skill.UpValue);
                    break;
                case StatusKind.EVA:
                    monsterData.Eva = (int)(monsterData.Eva * skill.UpValue);
                    break;
            }
        }
        else
        {
            switch (skill.UpKind)
            {
                case StatusKind.HP:
                    // UpValue is truncated before it is added, so 2.9 adds 2 and 0.5 adds nothing.
                    monsterData.Hp += (int)skill.UpValue;
                    break;
                case StatusKind.ATK:
                    monsterData.Atk += (int)skill.UpValue;
                    break;
                case StatusKind.DEF:
                    monsterData.Def += (int)skill.UpValue;
                    break;
                case StatusKind.SPEED:
                    monsterData.Speed += (int)skill.UpValue;
                    break;
                case StatusKind.WIS:
                    monsterData.Wis += (int)skill.UpValue;
                    break;
                case StatusKind.ACC:
                    monsterData.Acc += (int)skill.UpValue;
                    break;
                case StatusKind.EVA:
                    monsterData.Eva += (int)skill.UpValue;
                    break;
            }
        }
    }
}

/*
 * Decides attribute matchups and scales damage by them. Check classifies a pair as 得意, 不得意 or 普通,
 * and AtackCorrection turns that into ×1.2, ×0.8 or unchanged damage, with a floor of 1.
 */
using Model;

//属性の相性の判定を行う
public class CompatibilityCheck
{ 
    const float TOKUI_CORRECTION = 1.2f;
    const float HUTOKUI_CORRECTION = 0.8f;

    //属性の相性を判定する
    public Model.Compatibility Check(Model.MonsterAttribution attackerAttribution, Model.MonsterAttribution targetAttribution)
    {
        Model.Compatibility compatibility = Model.Compatibility.普通;

        //攻撃者の属性によって分岐
        switch(attackerAttribution)
        {
            case MonsterAttribution.水:
                switch(targetAttribution)
                {
                    case MonsterAttribution.炎:
                        compatibility = Model.Compatibility.得意;
                        break;
                    case MonsterAttribution.草:
                        compatibility = Model.Compatibility.不得意;
                        break;
                }
                break;
            case MonsterAttribution.炎:
                switch (targetAttribution)
                {
                    case MonsterAttribution.草:
                        compatibility = Model.Compatibility.得意;
                        break;
                    case MonsterAttribution.水:
                        compatibility = Model.Compatibility.不得意;
                        break;
                }
                break;
            case MonsterAttribution.草:
                switch (targetAttribution)
                {
                    case MonsterAttribution.水:
                        compatibility = Model.Compatibility.得意;
                        break;
                    case MonsterAttribution.炎:
                        compatibility = Model.Compatibility.不得意;
                        break;
                }
                break;
            case MonsterAttribution.闇:
                switch (targetAttribution)
                {
                    case MonsterAttribution.光:
                        compatibility = Model.Compatibility.得意;
                        break;
                }
                break;
            case MonsterAttribution.光:
                switch (targetAttribution)
                {
                    case MonsterAttribution.闇:
                        compatibility = Model.Compatibility.得意;
                        break;
                }
                break;
        }

        return compatibility;
    }

    //属性の相性に対応した攻撃力に補正をかける
    public int AtackCorrection(Model.MonsterAttribution attackerAttribution, Model.MonsterAttribution targetAttribution, int damage)
    {
        switch(Check(attackerAttribution,targetAttribution))
        {
            case Compatibility.得意:
                // The cast truncates: 222 becomes 266 here (266.4) and 177 in the weak case
                // (177.6).
                damage = (int)(damage * TOKUI_CORRECTION);
                break;
            case Compatibility.不得意:
                // Small damage can truncate to 0, e.g. 1 × 0.8 = 0.8 becomes 0, which the floor
                // that follows lifts back to 1.
                damage = (int)(damage * HUTOKUI_CORRECTION);
                break;
        }

        //ダメージが0以下は切り上げ
        damage = damage <= 0 ? 1 : damage;
        return damage;
    }
}

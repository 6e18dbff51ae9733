/*
 * Gives the damage multiplier that a monster's type adds to a move: 1.1 when the move fits the
 * type's specialty, otherwise 1. Depending on the type, the specialty is read from the move's
 * EffectName, a positive FaintRate or the MagicFlug flag.
 */
using Model;

public class MonsterTypeTokusei
{

    public float GetCorrection(MonsterData monsterData, WazaData waza)
    {
        // The value starts at 1, which is returned for types without a case and for moves outside
        // the type's specialty; no path combines bonuses, so the result is always 1 or 1.1.
        float damageCorrection = 1f;

        // EffectName is compared with string ==, an exact, case-sensitive match, so "slashing"
        // would not match "Slashing".
        switch (monsterData.Type)
        {
            // ガーディアン
            case MonsterType.ガーディアン:

                // 斬撃威力10%UP
                if (waza.EffectName == "Slashing")
                {
                    damageCorrection = 1.1f;
                }
                break;

            // キノコ
            case MonsterType.キノコ:

                // 格闘威力10%UP
                if (waza.EffectName == "Punch")
                {
                    damageCorrection = 1.1f;
                }
                break;

            // ゴーレム
            case MonsterType.ゴーレム:

                // 状態異常威力10%UP
                if (waza.FaintRate > 0f)
                {
                    // Any FaintRate above zero qualifies, however small, such as 0.01.
                    damageCorrection = 1.1f;
                }
                break;

            // ドラゴン
            case MonsterType.ドラゴン:

                // 噛み付き、引っ掻き威力10%UP
                if (waza.EffectName == "Bite" ||
                    waza.EffectName == "Scrabble")
                {
                    damageCorrection = 1.1f;
                }
                break;

            // 植物
            case MonsterType.植物:

                // 魔法威力10%UP
                if (waza.MagicFlug)
                {
                    damageCorrection = 1.1f;
                }
                break;

            // 無機物
            case MonsterType.無機物:

                // 格闘威力10%UP
                if (waza.EffectName == "Punch")
                {
                    damageCorrection = 1.1f;
                }
                break;

            // 精霊
            case MonsterType.精霊:

                // 魔法威力10%UP
                if (waza.MagicFlug)
                {
                    damageCorrection = 1.1f;
                }
                break;
        }

        return damageCorrection;
    }
}

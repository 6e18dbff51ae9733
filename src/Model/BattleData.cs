/*
 * Process-wide singleton, created eagerly by the static initializer, that holds one shared,
 * mutable list of MonsterData.
 */
using System.Collections.Generic;


namespace Model
{
    /// <summary>
    /// ゲーム情報の参照ライブラリ
    /// </summary>
    public class BattleData
    {
        public List<MonsterData> monsterList= new List<MonsterData>();

        static BattleData instance = new BattleData();
        public static BattleData Instance { get { return instance; } }

    }
}

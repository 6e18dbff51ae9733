/*
 * Holds one monster's identity, base stats, moves and skills, plus extra values such as current HP
 * and counters. It is built in one of two ways. From an enemy master row, it also turns that row's
 * move list into WazaData objects. From a monster master row picked by list position, it leaves
 * the move list empty. Clone makes a new instance with the same stats but shares the move and
 * skill list objects with the source, so adding to one list shows in both. The two StatusDisp
 * methods turn the stats into text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Model
{
    public class MonsterData
    {
        private int monsterNumber;
        private string pass;
        private string monsterName;
        private string name;
        private int hp;
        private int speed;
        private int atk;
        private int def;
        private int wis;
        private int acc;
        private int eva;
        /// <summary>
        /// Current HP shown by StatusDispHP, kept apart from base hp; no constructor sets it, so it
        /// reads 0 until assigned.
        /// </summary>
        private int tmpHp;

        private int rarity;
        private int statusIndex;
        private int deathCnt;
        private int hpRatio;

        private MonsterType type;
        private MonsterAttribution attribution;
        private List<WazaData> wazaList = new List<WazaData>();
        private List<SkillMaster> activeSkillList = new List<SkillMaster>();
        private List<SkillMaster> passivSkillList = new List<SkillMaster>();
        private GameObject image;
        private bool isMyMonster;
        private float atackCnt;
        public MonsterData()
        {

        }

        /// <summary>
        /// Copies an enemy row and builds its moves: WazaList is a '+'-separated list of indexes
        /// into the move master list, so "3+7" becomes entries 3 and 7. A non-numeric or empty
        /// piece makes int.Parse throw, and an index past the table's end throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public MonsterData(EnamyMaster enamy)
        {
            monsterNumber = enamy.MonsterNumber;
            pass = enamy.Pass;
            monsterName = enamy.MonsterName;
            // Both name fields get the enemy's name here.
            name = enamy.MonsterName;
            hp = enamy.Hp;
            speed = enamy.Speed;
            atk = enamy.Atk;
            def = enamy.Def;
            wis = enamy.Wis;
            acc = enamy.Acc;
            eva = enamy.Eva;
            rarity = enamy.Rarity;
            type = enamy.Type;
            attribution = enamy.Attribution;
            var splitWazaListData = Array.ConvertAll(enamy.WazaList.Split('+'), int.Parse);
            // Fetched once so the loop reads the same list for every index.
            List<WazaMaster> wazaMasterTable = CSVLoader.Instance.GetWazaMasters();

            foreach (var item in splitWazaListData)
            {
                wazaList.Add(new WazaData(wazaMasterTable[item]));
            }
        }

        /// <summary>
        /// 一時的にMonsterDataMasterのopr_id入力用
        /// </summary>
        /// <param name="no"></param>
        public MonsterData(int no)
        {
            // no is a position in the loaded master list, not a MonsterNumber, and must be within
            // its range; name and the move list are not filled here.
            List<MonsterMaster> monsterData = CSVLoader.Instance.GetMonstereData();
            monsterNumber = monsterData[no].MonsterNumber;
            pass = monsterData[no].Pass;
            monsterName = monsterData[no].MonsterName;
            hp = monsterData[no].Hp;
            speed = monsterData[no].Speed;
            atk = monsterData[no].Atk;
            def = monsterData[no].Def;
            wis = monsterData[no].Wis;
            acc = monsterData[no].Acc;
            eva = monsterData[no].Eva;
            rarity = monsterData[no].Rarity;
            type = monsterData[no].Type;
            attribution = monsterData[no].Attribution;
        }

        public MonsterData Clone()
        {
            return new MonsterData
            {
                MonsterNumber = this.monsterNumber,
                pass = this.pass,
                Name = this.name,
                Hp = this.hp,
                Atk = this.atk,
                Def = this.def,
                Speed = this.speed,
                Wis = this.wis,
                Acc = this.acc,
                Eva = this.eva,
                IsMyMonster = this.isMyMonster,
                Type = this.type,
                Rarity = this.rarity,
                Attribution = this.attribution,
                WazaList = this.WazaList,
                ActiveSkillList = this.activeSkillList,
                PassivSkillList = this.passivSkillList,
            };
        }

        /// <summary>
        /// Uses TmpHp, not base Hp: with TmpHp 40 it returns "HP:40".
        /// </summary>
        public string StatusDispHP()
        {
            string status = "HP:" + (TmpHp);
            return status;
        }

        public string StatusDispOther()
		{
            // Three lines of two stats each: ATK 10, DEF 8, SPD 5, WIS 3, ACC 90, EVA 12 gives
            // "ATK:10 DEF:8", "SPD:5 WIS:3", "ACC:90 EVA:12" joined by line breaks.
            string status = "ATK:" + Atk + " DEF:" + Def + "\nSPD:" + Speed  + " WIS:" + Wis + "\nACC:" + Acc + " EVA:" + Eva;
            return status;
        }

        public int MonsterNumber { get => monsterNumber; set => monsterNumber = value; }
        public string MonsterName { get => monsterName; set => monsterName = value; }
        public string Name { get => name; set => name = value; }
        public int Hp { get => hp; set => hp = value; }
        public int Speed { get => speed; set => speed = value; }
        public int Atk { get => atk; set => atk = value; }
        public int Def { get => def; set => def = value; }
        public int Wis { get => wis; set => wis = value; }
        public int Acc { get => acc; set => acc = value; }
        public int Eva { get => eva; set => eva = value; }
        public MonsterType Type { get => type; set => type = value; }
        public int Rarity { get => rarity; set => rarity = value; }
        public string Pass { get => pass; set => pass = value; }
        /// <summary>
        /// The setter swaps the list object; anything still holding the old list no longer sees
        /// this monster's moves.
        /// </summary>
        public List<WazaData> WazaList { get => wazaList; set => wazaList = value; }
        public MonsterAttribution Attribution { get => attribution; set => attribution = value; }
        public int StatusIndex { get => statusIndex; set => statusIndex = value; }
        public GameObject Image { get => image; set => image = value; }
        public int DeathCnt { get => deathCnt; set => deathCnt = value; }
        public int HpRatio { get => hpRatio; set => hpRatio = value; }
        public int TmpHp { get => tmpHp; set => tmpHp = value; }
        public bool IsMyMonster { get => isMyMonster; set => isMyMonster = value; }
        public List<SkillMaster> ActiveSkillList { get => activeSkillList; set => activeSkillList = value; }
        public List<SkillMaster> PassivSkillList { get => passivSkillList; set => passivSkillList = value; }
        public float AtackCnt { get => atackCnt; set => atackCnt = value; }
    }
}

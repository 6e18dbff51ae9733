/*
 * Packages the player's profile and one monster as parallel text and integer fields. GetMyData and
 * GetTournamentMyData fill the profile through MyDataInit from the SaveData singleton. They then
 * take either the selected owned monster or the current run's monster, storing it as an object and
 * as a converted string. SetIntegerData works the other way, parsing each string field into its
 * int_ twin and the monster string back into an object. Both Get methods return this same
 * instance.
 */
using System;

namespace Model
{
    public class ServerData
    {
        /// <summary>
        /// Every counter exists twice: as text here and as an int_ field below, filled from the
        /// same save values.
        /// </summary>
        public string uid;
        public string name;
        public string userRank;         //userLv
        public string userRankPoint;    //userExp
        public string crystal;
        public string battle;
        public string win;
        public string lose;
        public string version;
        public int int_userRank;
        public int int_userRankPoint;
        public int int_crystal;
        public int int_battle;
        public int int_win;
        public int int_lose;
        public int int_version;
        public MonsterData _monsterData;
        public string monsterData;

        public ServerData()
        {
        }

        public ServerData GetMyData()
        {
            MyDataInit();
            // SelectMonsterNo indexes myMonsterList directly; an index outside the list throws.
            _monsterData = SavableSingleton<SaveData>.Instance.myMonsterList[IkuseiDataManager.Instance.SelectMonsterNo];
            monsterData = new StringConverter().MonsterdataToString(SavableSingleton<SaveData>.Instance.myMonsterList[IkuseiDataManager.Instance.SelectMonsterNo]);
            return this;
        }

        public ServerData GetTournamentMyData()
        {
            MyDataInit();
            _monsterData = SavableSingleton<SaveData>.Instance.successData.MonsterData;
            monsterData = new StringConverter().MonsterdataToString(SavableSingleton<SaveData>.Instance.successData.MonsterData);
            return this;
        }

        /// <summary>
        /// 送信するデータの初期化
        /// </summary>
        private void MyDataInit()
        {
            uid = SavableSingleton<SaveData>.Instance.userId;
            // A fresh save has an empty id, so a 12-character id is generated, stored and saved at
            // once, letting later calls reuse it.
            if (uid == string.Empty)
            {
                SavableSingleton<SaveData>.Instance.userId = PasswordGenerator.GeneratePassword(12);
                uid = SavableSingleton<SaveData>.Instance.userId;
                SavableSingleton<SaveData>.Instance.Save();
            }
            name = SavableSingleton<SaveData>.Instance.userName;
            // The rank used is the hero level computed from heroData, not a stored rank field.
            userRank = SavableSingleton<SaveData>.Instance.heroData.CalcHeroLevel().ToString();
            userRankPoint = SavableSingleton<SaveData>.Instance.userRankPoint.ToString();
            crystal = SavableSingleton<SaveData>.Instance.crystal.ToString();
            battle = SavableSingleton<SaveData>.Instance.battle.ToString();
            win = SavableSingleton<SaveData>.Instance.win.ToString();
            lose = SavableSingleton<SaveData>.Instance.lose.ToString();
            version = BackendMaster.VERSION_CODE.ToString();
            int_userRank = SavableSingleton<SaveData>.Instance.heroData.CalcHeroLevel();
            int_userRankPoint = SavableSingleton<SaveData>.Instance.userRankPoint;
            int_crystal = SavableSingleton<SaveData>.Instance.crystal;
            int_battle = SavableSingleton<SaveData>.Instance.battle;
            int_win = SavableSingleton<SaveData>.Instance.win;
            int_lose = SavableSingleton<SaveData>.Instance.lose;
            int_version = BackendMaster.VERSION_CODE;
        }

        public void SetIntegerData()
        {
            // Convert.ToInt32 returns 0 for a null string and throws FormatException on
            // non-numeric text.
            int_userRank = Convert.ToInt32(userRank);
            int_userRankPoint = Convert.ToInt32(userRankPoint);
            int_crystal = Convert.ToInt32(crystal);
            int_battle = Convert.ToInt32(battle);
            int_win = Convert.ToInt32(win);
            int_lose = Convert.ToInt32(lose);
            int_version = Convert.ToInt32(version);
            _monsterData = new StringConverter().StringToMonsterdata(monsterData);
        }
    }
}

/*
 * Holds the state of one training run: the monster being raised, week and day, stamina, condition,
 * money and items, event and tournament flags, battle results, and correction factors for error
 * rate and item effects. It is a data holder only. Every field is reached through a plain get/set
 * property and no method here changes values, so the rules for how they move live in the callers.
 * SaveData keeps one instance in its successData field, and ServerData reads its MonsterData in
 * GetTournamentMyData.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Model
{
    public class SuccessData
    {
        /// <summary>
        /// Starts as an empty MonsterData rather than null.
        /// </summary>
        private MonsterData monsterData = new MonsterData();

        //シーズン番号
        private Section season;

        //何週目か
        private int week = 1;

        //曜日
        private int dayOfTheWeek;

        //信頼度
        private int trust;


        //エラーの発生率
        private float errorRate;

        //大会賞金
        private int money;

        //コンディション
        private Condition condition = Model.Condition.普通;

        //最大スタミナ
        private float maxStamina = 100f;

        //現在の体力
        private float stamina = 100f;

        //受付で選択したトーナメント番号
        private int selectTournament;

        //所持しているアイテム
        private List<ItemMaster> haveItemIDList = new List<ItemMaster>();

        /// <summary>
        /// Holds TrainingStruct values, which are structs: reading an element gives a copy, so
        /// changing a field needs the element written back into the list.
        /// </summary>
        private List<TrainingStruct> myTrainingList = new List<TrainingStruct>();

        //現在選択しているアシスタント（対戦表の次に配置されてる人）
        private Assistant selectAssistant;

        //イベントIDを保存
        private int eventID;

        //拘束時間等で食事をとらなかった場合に、エラー発生率が上がるのを適応させるかどうか
        private float eventCorrection = 1;

        //睡眠時間を短縮させることでエラー発生確率に影響を与える場合
        private float eventCorrectionRest = 1;

        //現在のターンでのアイテムの効果を高める
        private float itemCorrection = 1;

        //現在のターンでのアイテムの効果を高めるターンを指定
        private float itemCorrectionTurn;

        //前回の対戦成績
        private int ranking;

        //前回の対戦で獲得した経験値
        private int exp;

        //行動回数
        /// <summary>
        /// trainingCnt keeps one counter per training kind, 7 in all, the same length as
        /// SaveData.trainingCnt.
        /// </summary>
        private int[] trainingCnt = new int[7];
        private int emoteCnt;

        //今週の行動内容
        private CommandType behavior;
        //行動回数
        private int behaviorCnt;

        //デバッグでゲームを見る用
        private bool isDebugMode;

        //pvpで対戦するやつを選択させる
        private bool isPVP;

        //トーナメントだった場合は、trueにする
        bool isTournament;

        //イベントバトルに使用する内容を格納するよう
        private bool isEventBattle;

        //久遠山の今行われてるイベントが格納されたリスト
        private List<int> eventFlugList = new List<int>();

        //訓練所・しきたり場のイベントが終了したことを確認する
        private List<int> exitCommonEvent = new List<int>();

        //イベント番号(久遠山)を入力する
        private bool isEvent = false;

        //この週の訪問者のランクを格納するよう
        private bool isVisitorEventCheck = false;

        //isInitの初期値
        private bool isInit;

        //トーナメントの戦績
        private int clearRank = -1;

        //予約モンスターリスト
        private List<int> enamyList = new List<int>();

        //難易度チェックの為に使用する（外部からの少しでも編集可能にさせるため）
        private bool isMonsterAmountOver = false;

        //勝利イベントに移行するための停止番号を格納する
        private int winEventStartIndex;

        //敗北イベントに移行するための停止番号を格納する
        private int loseEventStartIndex;

        //勝利イベントに移行する際の、次のトーナメントへと遷移させるための番号を格納する
        private int winEventEndIndex;

        //敗北イベントに移行する際の、次のトーナメントへと遷移させるための番号を格納する
        private int loseEventEndIndex;

        //使用した課金

        private int useKakinItemCount;

        //現在のモンスターのオーダー
        private TrainingStruct monsterDemand;

        /// <summary>
        /// Empty; a new run's starting values come from the field initializers: week 1, stamina and
        /// max stamina 100, condition 普通, the three correction factors 1, clearRank -1, and empty
        /// lists.
        /// </summary>
        public SuccessData()
        {
           
        }

        /// <summary>
        /// When the field is null the getter returns a new empty MonsterData without storing it, so
        /// each such call gives a different object and changes made to it are lost.
        /// </summary>
        public MonsterData MonsterData { get => monsterData ?? new MonsterData(); set => monsterData = value; }
        public Section Season { get => season; set => season = value; }
        public int Week { get => week; set => week = value; }
        /// <summary>
        /// A float with no range check in the setter; callers keep any bounds.
        /// </summary>
        public float ErrorRate { get => errorRate; set => errorRate = value; }
        public int Money { get => money; set => money = value; }
        /// <summary>
        /// Holds ItemMaster entries themselves; the setter replaces the whole list.
        /// </summary>
        public List<ItemMaster> HaveItemIDList { get => haveItemIDList; set => haveItemIDList = value; }
        /// <summary>
        /// Stamina and MaxStamina are independent; the setters do not clamp stamina to the maximum
        /// or to zero.
        /// </summary>
        public float Stamina { get => stamina; set => stamina = value; }
        public float MaxStamina { get => maxStamina; set => maxStamina = value; }
        public Condition Condition { get => condition; set => condition = value; }
        public int SelectTournament { get => selectTournament; set => selectTournament = value; }
        public Assistant SelectAssistant { get => selectAssistant; set => selectAssistant = value; }
        public int EventID { get => eventID; set => eventID = value; }
        public float EventCorrection { get => eventCorrection; set => eventCorrection = value; }
        public int DayOfTheWeek { get => dayOfTheWeek; set => dayOfTheWeek = value; }
        public int EmoteCnt { get => emoteCnt; set => emoteCnt = value; }
        public CommandType Behavior { get => behavior; set => behavior = value; }
        public int BehaviorCnt { get => behaviorCnt; set => behaviorCnt = value; }
        /// <summary>
        /// The setter accepts an array of any length; the default has seven slots.
        /// </summary>
        public int[] TrainingCnt { get => trainingCnt; set => trainingCnt = value; }
        /// <summary>
        /// ItemCorrection is a plain value; any link to ItemCorrectionTurn is kept by callers.
        /// </summary>
        public float ItemCorrection { get => itemCorrection; set => itemCorrection = value; }
        public float ItemCorrectionTurn { get => itemCorrectionTurn; set => itemCorrectionTurn = value; }
        public int Ranking { get => ranking; set => ranking = value; }
        public float EventCorrectionRest { get => eventCorrectionRest; set => eventCorrectionRest = value; }
        public int Exp { get => exp; set => exp = value; }
        public bool IsDebugMode { get => isDebugMode; set => isDebugMode = value; }
        public bool IsMonsterAmountOver { get => isMonsterAmountOver; set => isMonsterAmountOver = value; }
        public bool IsPVP { get => isPVP; set => isPVP = value; }
        /// <summary>
        /// The field behind this has no access keyword, which makes it private like the others.
        /// </summary>
        public bool IsTournament { get => isTournament; set => isTournament = value; }
        public List<TrainingStruct> MyTrainingList { get => myTrainingList; set => myTrainingList = value; }
        public int WinEventStartIndex { get => winEventStartIndex; set => winEventStartIndex = value; }
        public int WinEventEndIndex { get => winEventEndIndex; set => winEventEndIndex = value; }
        public int LoseEventStartIndex { get => loseEventStartIndex; set => loseEventStartIndex = value; }
        public int LoseEventEndIndex { get => loseEventEndIndex; set => loseEventEndIndex = value; }
        public bool IsEventBattle { get => isEventBattle; set => isEventBattle = value; }
        public bool IsEvent { get => isEvent; set => isEvent = value; }
        /// <summary>
        /// EventFlugList and ExitCommonEvent are plain int lists; adding the same number twice
        /// keeps both copies.
        /// </summary>
        public List<int> EventFlugList { get => eventFlugList; set => eventFlugList = value; }
        public List<int> ExitCommonEvent { get => exitCommonEvent; set => exitCommonEvent = value; }
        public bool IsVisitorEventCheck { get => isVisitorEventCheck; set => isVisitorEventCheck = value; }
        /// <summary>
        /// Defaults to -1, unlike the other counters, which default to 0.
        /// </summary>
        public int ClearRank { get => clearRank; set => clearRank = value; }
        /// <summary>
        /// Holds int ids as given; duplicates and order are not checked.
        /// </summary>
        public List<int> EnamyList { get => enamyList; set => enamyList = value; }
        public int Trust { get => trust; set => trust = value; }
        public bool IsInit { get => isInit; set => isInit = value; }
        public int UseKakinItemCount { get => useKakinItemCount; set => useKakinItemCount = value; }
        /// <summary>
        /// Returns a copy of the struct, so editing the result changes nothing here until it is
        /// assigned back.
        /// </summary>
        public TrainingStruct MonsterDemand { get => monsterDemand; set => monsterDemand = value; }
    }
}

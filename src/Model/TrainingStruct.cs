namespace Model
{
    /// <summary>
    /// Value type: it is copied on every assignment, including reads through
    /// SuccessData.MonsterDemand and list indexers.
    /// </summary>
    public struct TrainingStruct
    {
        /// <summary>
        /// トレーニングNo
        /// </summary>
        public int trainingNo;

        /// <summary>
        /// 修行名
        /// </summary>
        public string trainingName;

        /// <summary>量アップ値</summary>
        public string upValue;

        /// <summary>
        /// 体力消費値
        /// </summary>
        public int downStumina;


        /// <summary>
        /// 失敗値
        /// </summary>
        public float failureRate;


        /// <summary>
        /// 修行説明
        /// </summary>
        public string description;

        /// <summary>
        /// 選択時のぶんしんやるアニメーション名
        /// </summary>
        public string animationName;

        /// <summary>
        /// デッサン室のキャラ描くぜ
        /// </summary>
        public string imagePass;

        /// <summary>
        /// デッサン室のヘッダー
        /// </summary>
        public string ikuseiLvName;

        /// <summary>
        /// トレーニングのデッサンのやつ
        /// </summary>
        /// <param name="trainingNo"></param>
        /// <param name="name"></param>
        /// <param name="downStumina"></param>
        /// <param name="upValue"></param>
        /// <param name="failureRate"></param>
        /// <param name="description"></param>
        /// <param name="animationName"></param>
        /// <param name="imagePass"></param>
        /// <param name="ikuseiLvName"></param>
        public TrainingStruct(int trainingNo, string name, int downStumina, string upValue, float failureRate, string description, string animationName, string imagePass, string ikuseiLvName)
        {
            // The argument order puts downStumina before upValue, which differs from the field
            // order; the parameter called name fills trainingName.
            trainingName = name;

            this.trainingNo = trainingNo;

            this.downStumina = downStumina;

            // upValue is kept as text; nothing here checks that it is numeric.
            this.upValue = upValue;

            this.failureRate = failureRate;

            this.description = description;

            this.animationName = animationName;

            this.imagePass = imagePass;

            this.ikuseiLvName = ikuseiLvName;
        }
    }
}

    /// <summary>
    /// ヒーローの育成情報
    /// </summary>
    /// <remarks>
    /// 経験値とトータルの討伐数を持っている。
    /// </remarks>
    public class HeroData
    {
        /// <summary>
        /// レベル上限
        /// </summary>
        static readonly int MAXLEVEL = 99;

        // Lv1からLv2に上げるのに必要な経験値
        static readonly int COST = 100;

        // Lv2からLv3に上げるのに必要な経験値の増加分も定数で指定
        static readonly int LEVELUP_RATE = 27;

        // 石Box保管上限初期値
        public int boxAmount = 5;

        /// <summary>
        /// ヒーローの累積経験値
        /// </summary>
        public int exp;

        /// <summary>
        /// ヒーローの累積討伐数
        /// </summary>
        public int totalMonsterCount;

        /// <summary>
        /// These fields cache the results of the last CalcHeroLevel run. oldExp starts at -1 so
        /// that the first call always recomputes.
        /// </summary>
        private int heroLevel;
        private int nextNeedCost;
        private int amariCost;
        private int oldExp = -1;

        /// <summary>
        /// 累積経験値からヒーローのレベルを計算する
        /// </summary>
        /// <remarks>
        /// 経験値が変化した場合は再計算し、変化していない場合はヒーローレベルをキャッシュから返す。
        /// </remarks>
        /// <returns>ヒーローレベル</returns>
        public int CalcHeroLevel()
        {
            if (exp == oldExp)
            {
                return heroLevel;
            }

            int level = 0;
            int boundary = 0;
            nextNeedCost = 0;
            amariCost = 0;

            // Each pass adds the cost of the next level, 100 + level*27, to the running boundary,
            // and reaching a boundary exactly counts as a level. Example: exp 150 adds 100 (level
            // 1), then 127 (boundary 227, level 2), then stops, giving level 2 with 77 remaining.
            for (; boundary <= exp && level < MAXLEVEL; level++)
            {
                nextNeedCost = COST + level * LEVELUP_RATE;
                boundary += nextNeedCost;
            }
            // At the cap of 99, both the remaining cost and the next cost are set to -1.
            if (level < MAXLEVEL)
            {
                amariCost = boundary - exp;
            }
            else
            {
                amariCost = -1;
                nextNeedCost = -1;
            }
            heroLevel = level;
            oldExp = exp;

            return heroLevel;
        }

        /// <summary>
        /// ヒーローレベルによる修正値を返す
        /// </summary>
        /// <remarks>“ヒーローレベル”を10で割って返す。</remarks>
        public float HeroLevelCor()
        {
            // Level 2 gives 0.2. The level is recomputed only if exp has changed.
            return CalcHeroLevel() / 10f;
        }

    }

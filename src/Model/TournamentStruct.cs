/*
 * Describes one tournament as a value type: number, name, entry fee, prize, description, rank,
 * enemy data key, experience and rank image.
 */
namespace Model
{
    public struct TournamentStruct
    {
        /// <summary>
        /// 大会No
        /// </summary>
        public int tournamentNumber;
        /// <summary>
        /// 大会名
        /// </summary>
        public string tournamentName;

        /// <summary>
        /// 大会参加料金
        /// </summary>
        public int price;

        /// <summary>
        /// 優勝賞金
        /// </summary>
        public int prize;

        /// <summary>
        /// 大会説明
        /// </summary>
        public string description;

        /// <summary>
        /// 大会のランク
        /// </summary>
        public TournamentRank rank;

        //使用する敵データのNo
        public string pass;
        //遭遇時に貰える経験値
        public int exp;
        public int rankImage;

        /// <summary>
        /// Sets all nine fields from its arguments in the same order; a TournamentStruct made with
        /// default instead has null strings, zeros and the enum's zero value.
        /// </summary>
        public TournamentStruct(int tournamentNumber, string tournamentName, int price, int prize, string description,
            TournamentRank rank, string pass, int exp, int rankImage)
        {
            this.tournamentNumber = tournamentNumber;
            this.tournamentName = tournamentName;
            this.price = price;
            this.prize = prize;
            this.description = description;
            this.rank = rank;
            // pass is kept as text, not parsed here.
            this.pass = pass;
            this.exp = exp;
            this.rankImage = rankImage;
        }
    }
}

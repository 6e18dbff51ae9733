namespace Model
{
    /// <summary>
    /// 大会のランク。SelectTournament (0 = G) をキャストして使う。
    /// </summary>
    public enum TournamentRank
    {
        G,
        F,
        E,
        D,
        C,
        B,
        A,
        S,
    }
}

namespace Model
{
    /// <summary>
    /// アシスタント
    /// </summary>
    public enum Assistant
    {
        ミーナ,
    }
}

namespace Model
{
    /// <summary>
    /// 曜日の表示名。DayOfTheWeek 0..6 の順で、6 (日) が大会の日。
    /// </summary>
    public enum Week
    {
        月,
        火,
        水,
        木,
        金,
        土,
        日,
    }
}

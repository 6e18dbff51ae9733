namespace Model
{
    /// <summary>
    /// 調子。ConditionManager が 0..4 に収める。
    /// </summary>
    public enum Condition
    {
        絶不調,
        不調,
        普通,
        好調,
        絶好調,
    }
}

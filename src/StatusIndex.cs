/// <summary>
/// ステータス表示テキストの並び
/// </summary>
public class StatusIndex
{
    /// <summary>
    /// StatusPanelView.MonsterStatusText の添字
    /// </summary>
    public enum Type
    {
        HP,
        ATK,
        DEF,
        SPE,
        WIS,
        ACC,
        EVA,
        EXP,
    }
}

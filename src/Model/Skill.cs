namespace Model
{
    /// <summary>
    /// スキル名。スキルテーブルの SkillName 列はこの名前で書く。
    /// </summary>
    public enum Skill
    {
        逆境,
        自信過剰,
        頑丈,
        怪力,
        鉄壁,
        俊足,
        博識,
        集中,
        見切り,
    }
}

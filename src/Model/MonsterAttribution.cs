/*
 * Declares the five monster elements, numbered 0 to 4 in this order.
 */
namespace Model
{
    /// <summary>
    /// モンスターの属性。名前はテーブルの値そのまま。
    /// </summary>
    public enum MonsterAttribution
    {
        炎,
        水,
        草,
        光,
        闇,
    }
}

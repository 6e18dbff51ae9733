/*
 * Declares the seven monster races, numbered 0 to 6 in this order.
 */
namespace Model
{
    /// <summary>
    /// モンスターの種族。名前はテーブルの値そのまま。
    /// </summary>
    public enum MonsterType
    {
        ドラゴン,
        植物,
        ゴーレム,
        キノコ,
        精霊,
        無機物,
        ガーディアン,
    }
}

namespace Model
{
    /// <summary>
    /// アイテムの種類。アイテムテーブルの Kind 列の値で、ItemManager が効果をこれで分ける。
    /// </summary>
    public enum ItemKind
    {
        /// <summary>UpKind を UpValue 上げ、DownKind を Downvalue 下げる</summary>
        ステータス,
        /// <summary>体力 (Stamina) を UpValue 回復する</summary>
        回復,
        /// <summary>調子を UpValue 段階上げる</summary>
        調子,
        /// <summary>ItemCorrection を UpValue にして Turn 日続ける</summary>
        効率,
    }
}

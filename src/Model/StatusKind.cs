namespace Model
{
    /// <summary>
    /// ステータスの種類。体力は STAMINA の別名 (イベントのキー "体力" を Enum.Parse する)。
    /// </summary>
    public enum StatusKind
    {
        HP,
        ATK,
        DEF,
        SPEED,
        WIS,
        ACC,
        EVA,
        STAMINA,
        体力 = STAMINA,
    }
}

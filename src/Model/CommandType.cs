namespace Model
{
    /// <summary>
    /// 育成コマンド。0..6 は Structs.trainingStructs の trainingNo と同じ並び。
    /// </summary>
    public enum CommandType
    {
        ランニング,
        筋トレ,
        忍耐,
        ダッシュ,
        勉強,
        的当て,
        回避,
        休養,
    }
}

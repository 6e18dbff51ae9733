/*
 * Per-monster stat table loaded from a Resources CSV. MonsterNumber is an int, and each stat is a
 * float parsed with the invariant culture by MasterBase.SetField.
 */
using Model;

/// <summary>
/// モンスターリストのテーブル
/// </summary>
public class MonsterCorTable : MasterTableBase<MonsterCorMaster>
{
    /// <summary>
    /// ロード
    /// </summary>
    public void Load() { Load(FilePath); }
    static readonly string FilePath = "Table/Success - monster_cor_table";
}

/// <summary>
/// モンスター情報リスト
/// </summary>
public class MonsterCorMaster : MasterBase
{
    public int MonsterNumber { get; set; }
    public float Hp { get; set; }
    public float Speed { get; set; }
    public float Atk { get; set; }
    public float Def { get; set; }
    public float Wis { get; set; }
    public float Acc { get; set; }
    public float Eva { get; set; }
}

/*
 * Defines the enemy monster table. Load reads a CSV text asset with a header row from Resources.
 * MasterBase then fills one EnamyMaster per data row by matching each header name to a property.
 */
using Model;

/// <summary>
/// 敵モンスターリストのテーブル
/// </summary>
public class EnamyTable : MasterTableBase<EnamyMaster>
{
    /// <summary>
    /// ロード
    /// </summary>
    public void Load() { Load(FilePath); }
    static readonly string FilePath = "Table/Success - enamy_table";
}


/// <summary>
/// 敵モンスターリスト
/// </summary>
public class EnamyMaster : MasterBase
{
    /// <summary>
    /// Each property name must equal a header column so SetField can find it. Int columns parse
    /// with int.Parse, and Attribution and Type parse with Enum.Parse.
    /// </summary>
    public int MonsterNumber { get; set; }
    public string Pass { get; set; }
    public string MonsterName { get; set; }
    public int Hp { get; set; }
    public int Speed { get; set; }
    public int Atk { get; set; }
    public int Def { get; set; }
    public int Wis { get; set; }
    public int Acc { get; set; }
    public int Eva { get; set; }
    public MonsterAttribution Attribution { get; set; }
    public MonsterType Type { get; set; }
    public int Rarity { get; set;}
    public int TournamentNumber { get; set; }
    public string WazaList { get; set; }
    public int EnemyNumber { get; set; }

}

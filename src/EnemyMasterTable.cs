/// <summary>
/// Loads a CSV text asset from Resources into EnemyMaster rows, each holding one int column.
/// </summary>
public class EnemyMasterTable : MasterTableBase<EnemyMaster>
{
    public void Load() { Load(FilePath); }
    static readonly string FilePath = "Table/Pakupon - enemy_table";
}
public class EnemyMaster : MasterBase
{
    public int hogehoge { get; set; }
}

/// <summary>モンスターのマスターテーブル</summary>
public class MonsterTable : MasterTableBase<MonsterMaster>
{
    private static readonly string FilePath = "Table/Success - monster_table";

    /// <summary>
    /// Loads the monster table from the fixed path through the base class loader.
    /// </summary>
    public void Load()
    {
        Load(FilePath);
    }
}

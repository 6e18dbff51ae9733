/// <summary>技のマスターテーブル</summary>
public class WazaTable : MasterTableBase<WazaMaster>
{
    private static readonly string FilePath = "Table/Success - waza_table";

    /// <summary>
    /// Loads the move table from its fixed path via the base loader.
    /// </summary>
    public void Load()
    {
        Load(FilePath);
    }
}

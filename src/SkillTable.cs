/// <summary>スキルのマスターテーブル</summary>
public class SkillTable : MasterTableBase<SkillMaster>
{
    private static readonly string FilePath = "Table/Success - skill_table";

    /// <summary>
    /// Loads the skill table from its fixed path via the base loader.
    /// </summary>
    public void Load()
    {
        Load(FilePath);
    }
}

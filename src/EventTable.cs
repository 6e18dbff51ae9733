/*
 * Event table: Load parses a Resources CSV into EventMaster rows, one per data line.
 */
using Model;

/// <summary>
/// イベントでの敵モンスターリストのテーブル
/// </summary>
public class EventTable : MasterTableBase<EventMaster>
{
    /// <summary>
    /// Unlike the other tables, this path is a public instance field, so it can be reassigned
    /// before Load.
    /// </summary>
    public string FilePath = "Table/Success - event_table";
    /// <summary>
    /// ロード
    /// </summary>
    public void Load() { Load(FilePath); }
}


/// <summary>
/// イベントでの敵モンスターリスト
/// </summary>
public class EventMaster : MasterBase
{
    public int EventID { get; set; }
    public int TextIndex { get; set; } 
    public string EventName { get; set; }
    public string Text { get; set; }
    public string CharacterName { get; set; }
    public string ImagePass { get; set; }
    public string OtherData { get; set; }
    /// <summary>
    /// These ID and index columns are strings and are stored exactly as written.
    /// </summary>
    public string EnamyID { get; set; }
    public string WinEventIndex { get; set; }
    public string LoseEventIndex { get; set; }
    public string NextEventIndex { get; set; }
}

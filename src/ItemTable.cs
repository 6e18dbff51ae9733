/*
 * Item table: Load reads a Resources CSV, and each row fills one ItemMaster through MasterBase's
 * header-to-property reflection.
 */
using Model;

/// <summary>
/// アイテムドロップリストのテーブル
/// </summary>
public class ItemDataTable : MasterTableBase<ItemMaster>
{
    /// <summary>
    /// ロード
    /// </summary>
    public void Load() { Load(FilePath); }
    static readonly string FilePath = "Table/Success - Item_table";
}


/// <summary>
/// アイテムドロップリスト
/// </summary>
public class ItemMaster : MasterBase
{
    public int ItemNumber { get; set; }
    public string ItemName { get; set; }
    public string ItemDescription { get; set; }
    /// <summary>
    /// Kind and the two StatusKind columns parse by enum name with Enum.Parse. UpValue and
    /// Downvalue parse as invariant-culture floats.
    /// </summary>
    public ItemKind Kind { get; set; }
    public StatusKind UpKind { get; set; }
    public float UpValue { get; set; }
    public StatusKind DownKind { get; set; }
    public float Downvalue { get; set; }
    public int Turn { get; set; }
    public int Price { get; set; }
    public string Pass { get; set; }
    public string Shop { get; set; }
    public int Count { get; set; }
}

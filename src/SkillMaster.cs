/// <summary>
/// One row of the skill table: id, skill name, the stat it raises and by how much, a description,
/// whether it is active, and whether UpValue is a multiplier.
/// </summary>
public class SkillMaster : MasterBase
{
    ///<summary>スキルのID</summary>
    public int SkillID { get; set; }
    ///<summary>スキル名</summary>
    public Model.Skill SkillName { get; set; }
    ///<summary>上昇ステータス</summary>
    public Model.StatusKind UpKind { get; set; }
    ///<summary>上昇値</summary>
    public float UpValue { get; set; }
    ///<summary>スキルの説明</summary>
    public string SkillDescription { get; set; }
    ///<summary>アクティブかどうか</summary>
    public bool IsActive { get; set; }
    ///<summary>上げかたが倍率かどうか</summary>
    public bool IsMagnification { get; set; }
}

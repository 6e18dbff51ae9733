/// <summary>
/// One row of the move table. MonsterData picks rows by list position, so row order must match the
/// numbers stored in EnamyMaster.WazaList.
/// </summary>
public class WazaMaster : MasterBase
{
    //技No
    public int WazaNumber { get; set; }
    //技名
    public string WazaName { get; set; }
    //SE番号
    public int Sound { get; set; }
    //威力
    public float Power { get; set; }
    //命中
    public float Acc { get; set; }
    //エフェクト名
    public string Effect { get; set; }
    //優先度
    public int Priority { get; set; }
    //魔法フラグ
    public bool MagicFlug { get; set; }
    //失神時間
    public float FaintRate { get; set; }
    //技解説
    public string Description { get; set; }

}

/// <summary>
/// One row of the monster master table, the row type MonsterTable loads: number, drawing path,
/// name, attribution, type, rarity and seven base stats. MonsterData's index constructor copies
/// these into a live monster.
/// </summary>
public class MonsterMaster : MasterBase
{
    //モンスターNo
    public int MonsterNumber { get; set; }
    //描画時に使用するパス
    public string Pass { get; set; }

    //属性番号
    public Model.MonsterAttribution Attribution { get; set; }
    //モンスターネーム
    public string MonsterName { get; set; }
    //初期ステータス
    public int Hp { get; set; }
    public int Speed { get; set; }
    public int Atk { get; set; }
    public int Def { get; set; }
    public int Wis { get; set; }
    public int Acc { get; set; }
    public int Eva { get; set; }
    //属性
    public Model.MonsterType Type { get; set; }
    //協定値
    public int Rarity { get; set; }
}

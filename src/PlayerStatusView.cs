/*
 * Groups the Text components for the player screen: the player's name and level, seven stat level
 * texts, and the crystal and ticket texts. Each one is assigned in the Inspector and exposed
 * through a read-write property. The component writes no text itself, so whatever sets these texts
 * must reach them through the properties. A reference left empty in the Inspector is returned
 * unassigned, with no check.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStatusView : MonoBehaviour
{
    /// <summary>
    /// プレイヤーの名前のテキスト
    /// </summary>
    [SerializeField]
    Text playerNameText;
    /// <summary>
    /// HPのレベルのテキスト
    /// </summary>
    [SerializeField]
    Text hpLvText;
    /// <summary>
    /// 攻撃のレベルのテキスト
    /// </summary>
    [SerializeField]
    Text atkLvText;
    /// <summary>
    /// 防御のレベルのテキスト
    /// </summary>
    [SerializeField]
    Text difLvText;
    /// <summary>
    /// スピードのレベルのテキスト
    /// </summary>
    [SerializeField]
    Text speedLvText;
    /// <summary>
    /// 知のレベルのテキスト
    /// </summary>
    [SerializeField]
    Text wisLvText;
    /// <summary>
    /// 命中のレベルのテキスト
    /// </summary>
    [SerializeField]
    Text accLvText;
    /// <summary>
    /// 回避のレベルのテキスト
    /// </summary>
    [SerializeField]
    Text evaLvText;
    /// <summary>
    /// プレイヤーのレベルのテキスト
    /// </summary>
    [SerializeField]
    Text playerLvText;
    /// <summary>
    /// クリスタルのテキスト
    /// </summary>
    [SerializeField]
    Text crystalText;

    /// <summary>
    /// チケットのテキスト
    /// </summary>
    [SerializeField]
    Text ticketText;

    /// <summary>
    /// Every property passes straight through to its field. Assigning a property replaces which
    /// Text is referenced and leaves the old component's displayed text unchanged.
    /// </summary>
    public Text PlayerNameText { get => playerNameText; set => playerNameText = value; }
    public Text HpLvText { get => hpLvText; set => hpLvText = value; }
    public Text AtkLvText { get => atkLvText; set => atkLvText = value; }
    /// <summary>
    /// DifLvText keeps the Dif spelling of its field.
    /// </summary>
    public Text DifLvText { get => difLvText; set => difLvText = value; }
    public Text SpeedLvText { get => speedLvText; set => speedLvText = value; }
    public Text WisLvText { get => wisLvText; set => wisLvText = value; }
    public Text AccLvText { get => accLvText; set => accLvText = value; }
    public Text EvaLvText { get => evaLvText; set => evaLvText = value; }
    /// <summary>
    /// PlayerLvText is separate from the seven stat level texts.
    /// </summary>
    public Text PlayerLvText { get => playerLvText; set => playerLvText = value; }
    /// <summary>
    /// CrystalText and TicketText hold the currency-style counts that sit beside the level texts.
    /// </summary>
    public Text CrystalText { get => crystalText; set => crystalText = value; }
    public Text TicketText { get => ticketText; set => ticketText = value; }
}

/*
 * Holds the references for the taisen panel: the player status text, an array of MonsterStatusSet
 * entries, the taisen and close buttons, a title text, a buy group with its crystal text, and a
 * ticket group. Each one is a serialized private field exposed through a read-write property. The
 * panel has no behavior of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaisenPanelView : MonoBehaviour
{
    [SerializeField]
    Text playerStatusText;

    /// <summary>
    /// new MonsterStatusSet[4] is only the starting length; when the component loads, Unity
    /// replaces it with the array serialized in the Inspector, whatever its size.
    /// </summary>
    [SerializeField]
    MonsterStatusSet[] monsterStatusSets = new MonsterStatusSet[4];

    [SerializeField]
    Button taisenButton;

    [SerializeField]
    Button closeButton;

    [SerializeField]
    Text titleText;

    /// <summary>
    /// buyPanel, buyButton and haveCrystalText make up the purchase group; the panel is a
    /// GameObject so it can be shown or hidden as a whole.
    /// </summary>
    [SerializeField]
    GameObject buyPanel;

    [SerializeField]
    Button buyButton;

    [SerializeField]
    Text haveCrystalText;

    /// <summary>
    /// The ticket image, count text and background are separate references, so each can be shown or
    /// updated on its own.
    /// </summary>
    [SerializeField]
    GameObject ticketImage;

    [SerializeField]
    Text haveTicketAmount;

    [SerializeField]
    GameObject ticketBG;

    public MonsterStatusSet[] MonsterStatusSets { get => monsterStatusSets; set => monsterStatusSets = value; }

    public Button TaisenButton { get => taisenButton; set => taisenButton = value; }
    public Button CloseButton { get => closeButton; set => closeButton = value; }
    public Text PlayerStatusText { get => playerStatusText; set => playerStatusText = value; }
    public Text TitleText { get => titleText; set => titleText = value; }
    public GameObject BuyPanel { get => buyPanel; set => buyPanel = value; }
    public Button BuyButton { get => buyButton; set => buyButton = value; }
    public Text HaveCrystalText { get => haveCrystalText; set => haveCrystalText = value; }
    public GameObject TicketImage { get => ticketImage; set => ticketImage = value; }
    public Text HaveTicketAmount { get => haveTicketAmount; set => haveTicketAmount = value; }
    public GameObject TicketBG { get => ticketBG; set => ticketBG = value; }
}

/*
 * Gathers the pieces of the monster box screen for other code to reach through properties: the
 * list and detail panels, the delete panel, the scroll view, the add-box button label, two close
 * buttons, and a group for buying a box extension with its button and crystal text. Every field is
 * private and serialized, so the scene or prefab supplies the references. The component only holds
 * references and changes none of them itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonsterBoxView : MonoBehaviour
{
    /// <summary>
    /// モンスターの一覧画面全体
    /// </summary>
    [SerializeField]
    GameObject monstersPanelBG;

    /// <summary>
    /// モンスターの詳細画面全体
    /// </summary>
    [SerializeField]
    GameObject monsterPanelBG;

    /// <summary>
    /// モンスターを削除する時のパネル全体
    /// </summary>
    [SerializeField]
    GameObject deletePanel;

    /// <summary>
    /// モンスターボックスを並べるScrollView
    /// </summary>
    [SerializeField]
    GameObject scrollRect;

    /// <summary>
    /// モンスターボックスの追加のボタンテキスト
    /// </summary>
    [SerializeField]
    Text addMonsterBoxButtonText;

    /// <summary>
    /// もんすたー詳細のビューを閉じるボタン
    /// </summary>
    [SerializeField]
    Button monsterStatusCloseButton;

    /// <summary>
    /// もんすたー一覧のビューを閉じるボタン
    /// </summary>
    [SerializeField]
    Button monstersPanelCloseButton;

    /// <summary>
    /// The buy-box group has no summaries; buyBoxPanel, extentionBuyButton and haveCrystal are
    /// wired the same way as the fields above.
    /// </summary>
    [SerializeField]
    GameObject buyBoxPanel;

    [SerializeField]
    Button extentionBuyButton;

    [SerializeField]
    Text haveCrystal;


    /// <summary>
    /// Each property reads and writes its backing field directly, with no null check, so a
    /// reference left empty in the Inspector comes back unassigned.
    /// </summary>
    public GameObject MonstersPanelBG { get => monstersPanelBG; set => monstersPanelBG = value; }
    public GameObject MonsterPanelBG { get => monsterPanelBG; set => monsterPanelBG = value; }
    /// <summary>
    /// ScrollRect returns the GameObject stored in scrollRect, not a UnityEngine.UI.ScrollRect
    /// component; callers need GetComponent to reach the scrolling behavior.
    /// </summary>
    public GameObject ScrollRect { get => scrollRect; set => scrollRect = value; }

    public Text AddMonsterBoxButtonText { get => addMonsterBoxButtonText; set => addMonsterBoxButtonText = value; }
    public GameObject DeletePanel { get => deletePanel; set => deletePanel = value; }
    public Button MonsterStatusCloseButton { get => monsterStatusCloseButton; set => monsterStatusCloseButton = value; }
    public Button MonstersPanelCloseButton { get => monstersPanelCloseButton; set => monstersPanelCloseButton = value; }
    public GameObject BuyBoxPanel { get => buyBoxPanel; set => buyBoxPanel = value; }
    /// <summary>
    /// ExtentionButton exposes the extentionBuyButton field; the property name leaves out the Buy
    /// part of the field name.
    /// </summary>
    public Button ExtentionButton { get => extentionBuyButton; set => extentionBuyButton = value; }
    public Text HaveCrystal { get => haveCrystal; set => haveCrystal = value; }
}

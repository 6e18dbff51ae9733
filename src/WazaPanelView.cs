using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds references only. It fills no text and attaches no click handler itself, so placing move
/// prefabs and handling DestroyButton are left to whatever uses this view.
/// </summary>
public class WazaPanelView : MonoBehaviour
{
    /// <summary>
    /// わざのPrefabを格納するGameObject
    /// </summary>
    [SerializeField]
    GameObject wazaParant;

    /// <summary>
    /// 技の威力を表示するText
    /// </summary>
    [SerializeField]
    Text powerText;

    /// <summary>
    /// 技の命中を表示するText
    /// </summary>
    [SerializeField]
    Text accuracyText;

    /// <summary>
    /// 技の説明を表示するText
    /// </summary>
    [SerializeField]
    Text descriptionText;

    /// <summary>
    /// 技を削除するボタン
    /// </summary>
    [SerializeField]
    Button destroyButton;

    /// <summary>
    /// わざのPrefabを格納するGameObject
    /// </summary>
    public GameObject WazaParant { get => wazaParant; set => wazaParant = value; }

    /// <summary>
    /// 技の威力を表示するText
    /// </summary>
    public Text PowerText { get => powerText; set => powerText = value; }

    /// <summary>
    /// 技の命中を表示するText
    /// </summary>
    public Text AccuracyText { get => accuracyText; set => accuracyText = value; }

    /// <summary>
    /// 技の説明を表示するText
    /// </summary>
    public Text DescriptionText { get => descriptionText; set => descriptionText = value; }

    /// <summary>
    /// 技を削除するボタン
    /// </summary>
    public Button DestroyButton { get => destroyButton; set => destroyButton = value; }
}

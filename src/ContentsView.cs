using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the three contents menu buttons, which are assigned in the Inspector. The properties only
/// pass the references through and add no behaviour.
/// </summary>
public class ContentsView : MonoBehaviour
{
    /// <summary>
    /// 主人公のステータスボタン
    /// </summary>
    [SerializeField]
    Button playerStatusButton;

    /// <summary>
    /// 一覧ボタン
    /// </summary>
    [SerializeField]
    Button listButton;

    /// <summary>
    /// モンスターステータスボタン
    /// </summary>
    [SerializeField]
    Button monsterStatusButton;

    /// <summary>
    /// 主人公のステータスボタン
    /// </summary>
    public Button PlayerStatusButton { get => playerStatusButton; set => playerStatusButton = value; }

    /// <summary>
    /// 一覧ボタン
    /// </summary>
    public Button ListButton { get => listButton; set => listButton = value; }

    /// <summary>
    /// モンスターステータスボタン
    /// </summary>
    public Button MonsterStatusButton { get => monsterStatusButton; set => monsterStatusButton = value; }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The skill panel holds references only. Creating skill prefabs under SkillParant and filling the
/// description is done by its users.
/// </summary>
public class SkillPanelView : MonoBehaviour
{
    /// <summary>
    /// スキルのPrefabを格納するGameObject
    /// </summary>
    [SerializeField]
    GameObject skillParant;

    /// <summary>
    /// スキルの説明を表示するテキスト
    /// </summary>
    [SerializeField]
    Text descriptionText;
      

    /// <summary>
    /// スキルのPrefabを格納するGameObject
    /// </summary>
    public GameObject SkillParant { get => skillParant; set => skillParant = value; }

    /// <summary>
    /// スキルの説明を表示するテキスト
    /// </summary>
    public Text DescriptionText { get => descriptionText; set => descriptionText = value; }
}

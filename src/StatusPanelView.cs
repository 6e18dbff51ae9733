/*
 * Collects references for the monster status panel: name texts, the monster image, an array of
 * status texts, a title text, several GameObjects to show or parent content, and a rank text. All
 * of them are serialized private fields exposed through read-write properties, and the component
 * itself holds no logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatusPanelView : MonoBehaviour
{
    /// <summary>
    /// はい、いいえ表示パネルの親
    /// </summary>
    [SerializeField]
    GameObject button;


    /// <summary>
    /// モンスターのレベルと名前を表示するテキスト
    /// </summary>
    [SerializeField]
    Text monsterName;

    /// <summary>
    /// myMonsterName has no summary and is kept apart from monsterName, which shows level and name.
    /// </summary>
    [SerializeField]
    Text myMonsterName;

    /// <summary>
    /// モンスターの画像
    /// </summary>
    [SerializeField]
    Image monsterImage;
        

    /// <summary>
    /// rectParant, expImage, taisenButton and rankText have no summaries; rectParant is only a
    /// GameObject reference.
    /// </summary>
    [SerializeField]
    GameObject rectParant;

    /// <summary>
    /// モンスターのステータスのテキスト
    /// </summary>
    [SerializeField]
    Text[] monsterStatusText;

    /// <summary>
    /// いくせいずみのリストのパネルの親
    /// </summary>
    [SerializeField]
    GameObject ikuseizumiListParent;

    /// <summary>
    /// 経験値とか表示するテキスト
    /// </summary>
    [SerializeField]
    Text titleText;

    [SerializeField]
    GameObject expImage;

    [SerializeField]
    GameObject taisenButton;

    [SerializeField]
    Text rankText;

    public Text MonsterName { get => monsterName; set => monsterName = value; }
    public Image MonsterImage { get => monsterImage; set => monsterImage = value; }
    /// <summary>
    /// The length of MonsterStatusText comes from the Inspector, so code that indexes it must stay
    /// within the assigned size.
    /// </summary>
    public Text[] MonsterStatusText { get => monsterStatusText; set => monsterStatusText = value; }
    public GameObject RectParant { get => rectParant; set => rectParant = value; }
    /// <summary>
    /// The property named Button returns a GameObject, the parent of the yes/no panel per its field
    /// summary, not a UnityEngine.UI.Button component.
    /// </summary>
    public GameObject Button { get => button; set => button = value; }
    public Text TitleText { get => titleText; set => titleText = value; }
    public GameObject IkuseizumiListParent { get => ikuseizumiListParent; set => ikuseizumiListParent = value; }
    /// <summary>
    /// ExpImage and TaisenButton are GameObjects, so callers can toggle them with SetActive but
    /// must use GetComponent to reach any component on them.
    /// </summary>
    public GameObject ExpImage { get => expImage; set => expImage = value; }
    public GameObject TaisenButton { get => taisenButton; set => taisenButton = value; }
    public Text MyMonsterName { get => myMonsterName; set => myMonsterName = value; }
    public Text RankText { get => rankText; set => rankText = value; }
}

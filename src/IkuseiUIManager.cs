using UnityEngine;
using UnityEngine.UI;
using Model;

/// <summary>
/// Holds the UI of the Ikusei (raising) scene and keeps its header up to date: money, season and
/// week, day of the week, the stamina bar, the condition and the crystals. The managers of the
/// scene reach the panels, views and prefabs through Instance.
/// </summary>
public class IkuseiUIManager : MonoBehaviour
{
    public static IkuseiUIManager Instance { get; private set; }

    // Views
    public ContentsView ContentsView;
    public FooterView FooterView;
    public MonsterBoxView MonsterBoxView;
    public PlayerStatusView PlayerStatusView;
    public TaisenPanelView TaisenPanelView;
    public TrainingPanelView TrainingPanelView;
    public WazaPanelView WazaPanelView;
    public SkillPanelView SkillPanelView;
    public DayOfTheWeek DayOfTheWeek;

    // Panels
    public GameObject ItemPanal;
    public GameObject ShopPanal;
    public GameObject StatusPanal;
    public GameObject StatusEndPanal;
    public GameObject TournamentPanal;
    public GameObject TrainingSubPanal;
    public GameObject TournamentContent;
    public GameObject MonsterGameObj;

    // Prefabs
    public GameObject FadeCanvas;
    public GameObject LoadCanvas;
    public GameObject ItemPrefab;
    public GameObject TournamentPrefab;
    public GameObject TrainingPrefab;
    /// <summary>
    /// 成功/失敗の文字を出すTipTextのPrefab
    /// </summary>
    public GameObject PopTextPrefab;

    // Header
    /// <summary>
    /// 体力バー
    /// </summary>
    public Slider HpVer;
    public Text MoneyText;
    /// <summary>
    /// シーズンと週
    /// </summary>
    public Text WeekText;
    public Text ConditionText;
    public Text CrystalText;

    // Tournament
    public Button JoinButton;
    public Text TournamentDescriptionText;
    public Text TournamentMoneyText;
    /// <summary>
    /// 大会のランク画像 (TournamentStruct.rankImage で引く)
    /// </summary>
    public Sprite[] RankImage;

    // Colors
    public Color NormalColor = Color.white;
    public Color SelectColor = new Color(1f, 0.85f, 0.4f, 1f);

    /// <summary>
    /// シーンのFade。IkuseiManagerが探すか作って入れる。
    /// </summary>
    public Fade Fade { get; set; }

    /// <summary>
    /// モンスターをタップできるか
    /// </summary>
    [HideInInspector]
    public bool MonsterTapF;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// 画面上部の表示を今のデータで更新する
    /// </summary>
    public void IkuseiUiUpdate()
    {
        SuccessData successData = SavableSingleton<SaveData>.Instance.successData;
        MoneyText.text = successData.Money.ToString() + "G";
        WeekText.text = "第" + ((int)successData.Season + 1) + "期 " + successData.Week + "週目";
        // DayOfTheWeek is 7 between the last day and the next DayStartTaiming; that is the new
        // week's Monday.
        DayOfTheWeek.SetDayOfTheWeek((Week)(successData.DayOfTheWeek % 7));
        HpVer.maxValue = successData.MaxStamina;
        HpVer.value = successData.Stamina;
        CrystalText.text = "x " + SavableSingleton<SaveData>.Instance.crystal;
        UpdateCondition();
    }

    /// <summary>
    /// 調子の表示を更新する
    /// </summary>
    public void UpdateCondition()
    {
        ConditionText.text = SavableSingleton<SaveData>.Instance.successData.Condition.ToString();
    }

    /// <summary>
    /// メニューボタン (フッターとコンテンツ) を押せるか切り替える
    /// </summary>
    public void MainButtonSetInteractable(bool interactable)
    {
        foreach (Button button in MenuButtons())
        {
            button.interactable = interactable;
        }
    }

    /// <summary>
    /// メニューボタン (フッターとコンテンツ) を出すか隠す
    /// </summary>
    public void ChangeActiveMenuButtons(bool active)
    {
        foreach (Button button in MenuButtons())
        {
            button.gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// 開いているパネルを閉じて、トレーニングのプレビューを消す
    /// </summary>
    public void DispReset()
    {
        TrainingPanelView.gameObject.SetActive(false);
        TrainingSubPanal.SetActive(false);
        StatusPanal.SetActive(false);
        ItemPanal.SetActive(false);
        ShopPanal.SetActive(false);
        PreviewResset();
    }

    /// <summary>
    /// トレーニングの選択で出した説明・失敗率・上昇/減少の表示を消す
    /// </summary>
    public void PreviewResset()
    {
        TrainingPanelView.StartButton.interactable = false;
        TrainingPanelView.ErrorText.text = string.Empty;
        TrainingPanelView.UpText.text = string.Empty;
        TrainingPanelView.DownText.text = string.Empty;
        TrainingPanelView.DescriptionText.text = string.Empty;
    }

    /// <summary>
    /// 文字をポップさせる (TipTextが演出の後に自分を消す)
    /// </summary>
    public void MakePopText(string text)
    {
        GameObject pop = Instantiate(PopTextPrefab);
        pop.GetComponent<TipText>().SetText(text);
        pop.transform.SetParent(transform, false);
    }

    /// <summary>
    /// 結晶ショップを閉じた後: 買った結晶を表示に反映する
    /// </summary>
    public void ClystalShopCallback()
    {
        IkuseiUiUpdate();
    }

    Button[] MenuButtons()
    {
        return new Button[]
        {
            FooterView.TrainingButton,
            FooterView.ShopButton,
            FooterView.ItemButton,
            FooterView.RestButton,
            FooterView.GoOutButton,
            ContentsView.PlayerStatusButton,
            ContentsView.ListButton,
            ContentsView.MonsterStatusButton,
        };
    }
}

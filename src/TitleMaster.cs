/*
 * Runs the title screen. It sets the frame rate and version label, plays the title music, and
 * shows the reservation-bonus panel until that panel has been closed once. PressStart sends a
 * player who has not agreed to the consent panel. After agreeing, a player without a userId gets
 * an id from PasswordGenerator and goes to the prologue; anyone else goes to Ikusei while
 * training, or to Tamago otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TitleMaster : MonoBehaviour
{
    [SerializeField]
    GameObject douiPanel;
    [SerializeField]
    GameObject tokutenPanel;
    [SerializeField]
    Text versionText;
    
    void Start()
    {
        // targetFrameRate is global, so this rate stays in effect after the title scene is left.
        Application.targetFrameRate = 36;

        this.versionText.text = "Ver." + Application.version;

        SoundManager.Instance.PlayBGM(0);

        if (SavableSingleton<SaveData>.Instance.titleYoyakuBoolInt == 0)
        {
            this.tokutenPanel.SetActive(true);
        }
        else
        {
            this.tokutenPanel.SetActive(false);
        }
    }

    /// <summary>
    /// 予約特典パネルの閉じるボタンを押したらSavableSingleton<SaveData>.Instance.titleYoyakuBoolIntに１を代入
    /// </summary>
    public void PressTokutenCloseButton()
    {
        this.tokutenPanel.SetActive(false);
        SavableSingleton<SaveData>.Instance.titleYoyakuBoolInt = 1;
        SoundManager.Instance.PlaySystemSE(0);
    }

    /// <summary>
    /// スタートボタンを押したら
    /// </summary>
    public void PressStart()
    {
        //同意していないなら
        if (SavableSingleton<SaveData>.Instance.titleDouiBoolInt == 0)
        {
            // Here the consent panel only opens; the consent panel's start button then goes to
            // PressPuraporiStartButton, which does the scene routing.
            this.OpenDoiuPanel();
        }
        else
        {
            SoundManager.Instance.PlaySystemSE(0);
            if (SavableSingleton<SaveData>.Instance.isTraining)
            {
                SceneManager.LoadScene("Ikusei");
            }
            else
            {
                SceneManager.LoadScene("Tamago");
            }
        }
    }

    /// <summary>
    /// 同意のパネルでスタートを押したときの処理
    /// </summary>
    public void PressPuraporiStartButton()
    {
        SoundManager.Instance.PlaySystemSE(0);
        // Agreement is recorded in SaveData before the scene is chosen.
        SavableSingleton<SaveData>.Instance.titleDouiBoolInt = 1;
        // An empty userId marks a first run. The new id is saved before moving to the prologue,
        // where the name is entered.
        if(SavableSingleton<SaveData>.Instance.userId == string.Empty)
        {
            SavableSingleton<SaveData>.Instance.userId = PasswordGenerator.GeneratePassword(12);
            SavableSingleton<SaveData>.Instance.Save();
            SceneManager.LoadScene("Prologue");
        }
        else if (SavableSingleton<SaveData>.Instance.isTraining)
        {
            SceneManager.LoadScene("Ikusei");
        }
        else
        {
            SceneManager.LoadScene("Tamago");
        }

    }

    /// <summary>
    /// 同意のパネルを開くだけ
    /// </summary>
    public void OpenDoiuPanel()
    {
        SoundManager.Instance.PlaySystemSE(0);
        douiPanel.SetActive(true);
    }

    /// <summary>
    /// デバッグ用リセットボタン
    /// </summary>
    public void Reset()
    {
        SoundManager.Instance.PlaySystemSE(0);
        SavableSingleton<SaveData>.Instance.Reset();
    }
}

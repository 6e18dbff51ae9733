/*
 * Settings panel that loads the saved BGM and SE volumes into sliders when opened and writes
 * slider changes back to the save data and the sound manager. It also opens and closes the credit
 * and other-game subpanels. Volume changes are written to disk by SelfClose, not by the slider
 * handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPanel : MonoBehaviour
{
    [SerializeField]
    GameObject creditPanel;
    [SerializeField]
    GameObject otherGamePanel;
    [SerializeField]
    Slider bgmSlider;
    [SerializeField]
    Slider seSlider;

    /// <summary>
    /// パネルを開いたときの初期化
    /// </summary>
    public void PanelInit()
    {
        SoundManager.Instance.PlaySystemSE(0);
        // The sliders are set before the panel activates, so it never shows slider positions left
        // from an earlier visit.
        this.bgmSlider.value = SavableSingleton<SaveData>.Instance.bgmVolume;
        this.seSlider.value = SavableSingleton<SaveData>.Instance.seVolume;
        this.gameObject.SetActive(true);
    }

    public void SetBGMVolume()
    {
        // The int cast truncates, so a slider value of 7.9 is stored as 7.
        SavableSingleton<SaveData>.Instance.bgmVolume = (int)this.bgmSlider.value;
        // Both volumes are passed every time, so the channel that did not change keeps its saved
        // level.
        SoundManager.Instance.SetVolume(SavableSingleton<SaveData>.Instance.bgmVolume, SavableSingleton<SaveData>.Instance.seVolume);

    }

    public void SetSEVolume()
    {
        SavableSingleton<SaveData>.Instance.seVolume = (int)this.seSlider.value;
        SoundManager.Instance.SetVolume(SavableSingleton<SaveData>.Instance.bgmVolume, SavableSingleton<SaveData>.Instance.seVolume);

    }

    public void OpenCreditButton()
    {
        SoundManager.Instance.PlaySystemSE(0);
        creditPanel.SetActive(true);
    }

    public void CloseCreditButton()
    {
        SoundManager.Instance.PlaySystemSE(1);
        creditPanel.SetActive(false);
    }

    public void OpenOtherGamePanel()
    {
        SoundManager.Instance.PlaySystemSE(0);
        otherGamePanel.SetActive(true);
    }

    public void CloseOtherGamePanel()
    {
        SoundManager.Instance.PlaySystemSE(1);
        otherGamePanel.SetActive(false);
    }

    public void OpenStore(string url)
    {
        Application.OpenURL(url);
    }

    /// <summary>
    /// このパネルを閉じる
    /// </summary>
    public void SelfClose()
    {
        SoundManager.Instance.PlaySystemSE(1);
        // The only Save call in this panel; the volume handlers above change SaveData in memory
        // only.
        SavableSingleton<SaveData>.Instance.Save();
        this.gameObject.SetActive(false);
    }
}

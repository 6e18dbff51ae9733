/*
 * Switches between two child panels inside a consent panel so that at most one shows at a time,
 * and closes the children or the whole panel. Each action plays a system sound first.
 */
using UnityEngine;

public class DouiPanel : MonoBehaviour
{
    /// <summary>
    /// Every open or close method sets both panels, so a child left open by an earlier call is
    /// always turned off.
    /// </summary>
    public GameObject puraporiPanel;
    public GameObject kiyakuPanel;

    void Start()
    {
       
    }

    public void OpenKiyaku()
    {
        SoundManager.Instance.PlaySystemSE(0);
        puraporiPanel.SetActive(false);
        kiyakuPanel.SetActive(true);
    }

    public void OpenPurapori()
    {
        SoundManager.Instance.PlaySystemSE(0);
        puraporiPanel.SetActive(true);
        kiyakuPanel.SetActive(false);
    }

    /// <summary>
    /// すべての子パネルを閉じる
    /// </summary>
    public void CloseChild()
    {
        SoundManager.Instance.PlaySystemSE(1);
        puraporiPanel.SetActive(false);
        kiyakuPanel.SetActive(false);
    }

    /// <summary>
    /// このパネルを閉じる
    /// </summary>
    public void SelfClose()
    {
        SoundManager.Instance.PlaySystemSE(1);
        this.gameObject.SetActive(false);
    }

}

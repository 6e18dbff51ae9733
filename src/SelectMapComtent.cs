/*
 * A map entry button. Pressing it stores its mapNumber as the selected map on the shared
 * select-map panel, copies its label into the confirmation text and opens the confirmation panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectMapComtent : MonoBehaviour
{

    public int mapNumber;
    public Text mapNameText;

    //ボタン
    public void PressButton()
    {
        SoundManager.Instance.PlaySystemSE(0);
        TamagoCanvas.s_TamagoCanvas.selectMapPanel.selectMapNumber = this.mapNumber;
        TamagoCanvas.s_TamagoCanvas.selectMapPanel.kakuninNameText.text = mapNameText.text;
        TamagoCanvas.s_TamagoCanvas.selectMapPanel.kakuninPanel.SetActive(true);
    }

}

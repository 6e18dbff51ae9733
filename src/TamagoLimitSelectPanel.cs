/*
 * Lets the player spend crystals to extend the walk, with each option index picking a cost and a
 * step bonus from two parallel lists. A purchase saves, restarts the limit panel's watch and
 * clears the panel-open flag when its dialog closes. Closing the panel instead ends the walk
 * through LimitEnd.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using DG.Tweening;

public class TamagoLimitSelectPanel : MonoBehaviour
{
    [SerializeField] Text crystalAmountText;

    [SerializeField] int[] addAmountList;
    [SerializeField] int[] needCrystalList;


    public void PanelInit()
    {

        SoundManager.Instance.PlaySystemSE(0);

        crystalAmountText.text = "x " + SavableSingleton<SaveData>.Instance.crystal;

        gameObject.SetActive(true);
    }

    public void AddLimit(int num)
    {
        // With too few crystals, only a dialog appears and the panel stays open. For example, a
        // cost of 5 and a bonus of 100 with 8 crystals leaves 3 crystals and adds 100 steps.
        if(SavableSingleton<SaveData>.Instance.crystal < needCrystalList[num])
        {
            WindowControl.Instance.ShowWindowAndCharacter(null, "ミーナ", "Assistant/01", new string[] { "うぅ...。魔光石が足りないみたいです...。" });
        }
        else
        {
            SoundManager.Instance.PlaySystemSE(4);

            SavableSingleton<SaveData>.Instance.crystal -= needCrystalList[num];

            SavableSingleton<SaveData>.Instance.tamagoData.walkLimit += addAmountList[num];

            SavableSingleton<SaveData>.Instance.Save();

            gameObject.SetActive(false);

            // Clears the limit panel's once-only latch so that a later run-out is caught again.
            TamagoCanvas.s_TamagoCanvas.tamagoLimitPanel.LimitReset();

            WindowControl.Instance.ShowWindowAndCharacter(CallBack, "ミーナ", "Assistant/01", new string[] { "さすがです！まだまだ散策して、すごいタマゴを見つけましょう！" });

        }
    }

    void CallBack()
    {
        TamagoCanvas.isSomeThingPanelOpen = false;
    }


    public void OpenKakinShop()
    {
        KakinShopControl.Instance.ShowKakinShop(KakinShopCallBack);
    }

    void KakinShopCallBack()
    {
        // Rereads the crystal count when the shop's callback runs, so the shown number matches the
        // save.
        crystalAmountText.text = "x " + SavableSingleton<SaveData>.Instance.crystal;
    }

    public void SelfClose()
    {
        SoundManager.Instance.PlaySystemSE(1);

        TamagoCanvas.s_TamagoCanvas.tamagoLimitPanel.LimitEnd();
        gameObject.SetActive(false);
    }
}

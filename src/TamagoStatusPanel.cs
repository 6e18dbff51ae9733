/*
 * Opens the egg collection screen, showing the remaining steps and refreshing each egg entry under
 * tamagoParent. It also offers the crystal shop. Closing the screen clears the canvas-wide
 * panel-open flag.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TamagoStatusPanel : MonoBehaviour
{
    public TamagoDescriptionPanel tamagoDescriptionPanel;

    [SerializeField] Text limitText;

    [SerializeField] Transform tamagoParent;

    public string[] tamagoNameList;


    public void Init()
    {
        SoundManager.Instance.PlaySystemSE(0);


        Hero.s_hero.touchPoint.OpenSomeThingPanel();

        limitText.text = "散策できる歩数 " + (int)SavableSingleton<SaveData>.Instance.tamagoData.walkLimit + "歩";
        

        int normalMonsterAmount = SavableSingleton<SaveData>.Instance.heroData.CalcHeroLevel();

        int tamagoNumber = 0;
        // Egg numbers follow child order, so the first child is egg 0. That order must match
        // tamagoNameList and the TamagoImage sprite names.
        foreach (Transform tamagoStatus in tamagoParent)
        {
            tamagoStatus.GetComponent<TamagoStatus>().StatusInit(tamagoNumber);
            tamagoNumber++;
        }

        gameObject.SetActive(true);
    }

    public void PressShopButton()
    {
        KakinShopControl.Instance.ShowKakinShop(null);
    }

    public void CloseTamagoStatusPanel()
    {
        SoundManager.Instance.PlaySystemSE(1);

        gameObject.SetActive(false);
        TamagoCanvas.isSomeThingPanelOpen = false;
    }

}

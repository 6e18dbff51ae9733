/*
 * Debug controls for the egg scene that wipe the save, or add 1000 hero experience and show the
 * resulting level. That level decides which maps SelectMapPanel unlocks.
 */
using UnityEngine;
using UnityEngine.UI;

public class TamagoSceneDebug : MonoBehaviour
{
    [SerializeField] Text openMapButtonText;


    void Start()
    {
        openMapButtonText.text = "マップを解放 現在" + SavableSingleton<SaveData>.Instance.heroData.CalcHeroLevel();

    }


    void Update()
    {
        
    }

    public void PressDataReset()
    {
        SavableSingleton<SaveData>.Instance.Reset();
    }

    public void PressOpenMap()
    {
        SavableSingleton<SaveData>.Instance.heroData.exp += 1000;

        openMapButtonText.text = "マップを解放 現在" + SavableSingleton<SaveData>.Instance.heroData.CalcHeroLevel();
    }


}

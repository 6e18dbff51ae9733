/*
 * Shows the map choice panel with only the entries the hero's level has unlocked, then loads the
 * chosen map scene after a yes/no confirmation. Init must run first to filter the entries and hide
 * the confirm panel. The yes path also clears the canvas-wide panel-open flag and starts the step
 * limit display for the new map.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectMapPanel : MonoBehaviour
{
    public GameObject kakuninPanel;
    public Text kakuninNameText;

    public SelectMapComtent[] selectMapContentList;

    [SerializeField] int[] levelLimitList;

    /// <summary>
    /// Nothing in this class assigns it. PressKakuninYesButton appends it to the scene name, so a
    /// value of 2 loads "TamagoMap2".
    /// </summary>
    [HideInInspector] public int selectMapNumber;


    public void Init()
    {

        SoundManager.Instance.PlaySystemSE(0);

        for (int i = 0; i < selectMapContentList.Length; i++)
        {
            // An entry shows when its limit is at or below the hero level, so limits {1, 5, 10} at
            // level 6 show the first two. Entries and limits pair by index.
            if (levelLimitList[i] <= SavableSingleton<SaveData>.Instance.heroData.CalcHeroLevel())
            {
                selectMapContentList[i].gameObject.SetActive(true);

            }
            else
            {
                selectMapContentList[i].gameObject.SetActive(false);
            }
        }

        kakuninPanel.SetActive(false);

        gameObject.SetActive(true);
    }


    public void PressKakuninNoNutton()
    {

        SoundManager.Instance.PlaySystemSE(1);

        kakuninPanel.SetActive(false);
    }

    public void PressKakuninYesButton()
    {
        SoundManager.Instance.PlaySystemSE(0);

        LoadCanvas loadCanvas = FindObjectOfType<LoadCanvas>();
        loadCanvas.SceneLoad("TamagoMap" + selectMapNumber);

        gameObject.SetActive(false);
        kakuninPanel.SetActive(false);
        TamagoCanvas.isSomeThingPanelOpen = false;

        TamagoCanvas.s_TamagoCanvas.tamagoLimitPanel.Init();

    }



    public void CloseSelectMapPanel()
    {
        SoundManager.Instance.PlaySystemSE(1);

        gameObject.SetActive(false);
        TamagoCanvas.isSomeThingPanelOpen = false;
    }

}

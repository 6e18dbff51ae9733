/*
 * Sets up the persistent canvas for the Tamago scene and exposes it as a static singleton with its
 * panels and loaded tables. The first Awake loads the monster table, item table and shop data,
 * resets per-run fields in the save, copies held tamago items into the paid-item list and saves;
 * later copies destroy themselves. Start creates a LoadCanvas and a Fade from prefabs if none
 * exists. DestroyOfDontDestroyObjects tears down this canvas and the other persistent objects
 * together and clears their static references, so a new first Awake can run.
 */
using System.Collections.Generic;
using UnityEngine;

public class TamagoCanvas : MonoBehaviour
{
    public static TamagoCanvas s_TamagoCanvas;
    /// <summary>
    /// Shared static flag that FirstPlayWindow and ReviewWindow clear when their message closes.
    /// </summary>
    public static bool isSomeThingPanelOpen;
    public SelectMapPanel selectMapPanel;
    public TamagoLimitPanel tamagoLimitPanel;
    public TamagoEndPanel tamagoEndPanel;
    public TamagoStatusPanel tamagoStatusPanel;
    public TamagoLimitSelectPanel tamagoLimitSelectPanel;
    public GameObject loadCanvas;
    public GameObject fade;
    public MonsterTable monsterTable;
    public List<ItemMaster> itemList;


    private void Awake()
    {
        // A second copy arriving with a reloaded scene finds the existing reference and destroys
        // itself, so the save reset below runs only once per setup.
        if(s_TamagoCanvas != null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            s_TamagoCanvas = this;
            DontDestroyOnLoad(this.gameObject);
            this.monsterTable = new MonsterTable();
            this.monsterTable.Load();

            ItemDataTable itemDataTable = new ItemDataTable();
            itemDataTable.Load();
            itemList = itemDataTable.All;

            //ショップデータのリソースロード
            ShopManager.ManagerInit();
            // The walk limit is 90 plus 10 per hero level, capped at 1000. For example, level 5
            // gives 140, and level 91 or above gives 1000.
            int limit = Mathf.Min(1000, 90 + SavableSingleton<SaveData>.Instance.heroData.CalcHeroLevel() * 10);
            SavableSingleton<SaveData>.Instance.tamagoData.walkLimit = limit;
            SavableSingleton<SaveData>.Instance.tamagoData.gotGold = 0;
            SavableSingleton<SaveData>.Instance.successData.HaveItemIDList = new List<ItemMaster>();
            SavableSingleton<SaveData>.Instance.successData.IsInit = false;

            if(SavableSingleton<SaveData>.Instance.haveTamagoItemList.Count != 0)
            {
                Debug.Log(SavableSingleton<SaveData>.Instance.haveTamagoItemList.Count + "個の課金アイテムがあるのでひきつぎ");
                // A new list is built from the tamago list, so later Add or Remove calls on one
                // list do not change the other.
                SavableSingleton<SaveData>.Instance.haveKakinItemList = new List<ItemMaster>(SavableSingleton<SaveData>.Instance.haveTamagoItemList);
            }

            SavableSingleton<SaveData>.Instance.Save();
        }
    }

    private void Init()
    {
    }
    

    void Start()
    {
        LoadCanvas loadCanvasOb = GameObject.FindObjectOfType<LoadCanvas>();
        if (!loadCanvasOb)
        {
            // The clones are renamed so their names carry no (Clone) suffix.
            GameObject loadOb = Instantiate(loadCanvas);
            loadOb.name = "LoadCanvas";
        }

        Fade fadeOb = GameObject.FindObjectOfType<Fade>();
        if (!fadeOb)
        {
            GameObject fadeObject = Instantiate(fade);
            fadeObject.name = "FadeCanvas";
        }


    }

    /// <summary>
    /// ドントデストロイで隠れてるシングルトンを破棄
    /// </summary>
    public void DestroyOfDontDestroyObjects()
    {
        Destroy(Hero.s_hero.gameObject);
        Destroy(TouchPoint.nextPointObject.gameObject);
        // The statics are nulled as well as destroyed because Destroy takes effect only at the end
        // of the frame, and the next Awake checks s_TamagoCanvas for null.
        s_TamagoCanvas = null;
        Hero.s_hero = null;
        TouchPoint.nextPointObject = null;
        Destroy(this.gameObject);
    }

}

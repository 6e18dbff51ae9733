/*
 * Singleton that spawns the shop panel prefab under the scene object named Canvas and initializes
 * it with a close callback; the prefab is loaded once, when the static instance is built.
 */
using UnityEngine;
using UnityEngine.Events;

//生成・参照クラス
public class KakinShopControl
{

    //newで参照するprefab
    GameObject shopPrefab;
    static GameObject canvas;
    GameObject window;

    //PriavteConstructor
    private KakinShopControl()
    {
        shopPrefab = (GameObject)Resources.Load("Prefabs/KakinShopPanel");
    }
    //キャンバス上にWindowを出現させるため
    public static KakinShopControl Instance
    {
        get
        {

            // A destroyed or missing canvas also tests false, so a new scene's Canvas is looked up
            // again on access.
            if (!canvas)
            {
                canvas = GameObject.Find("Canvas");

            }
            return instance;
        }
    }
    public GameObject GetWindow()
    {
        return window;
    }

    private static KakinShopControl instance = new KakinShopControl();

    //create
    public void ShowKakinShop (UnityAction callback)
    {
        //生成
        window = GameObject.Instantiate(shopPrefab);
        window.transform.SetParent(KakinShopControl.canvas.transform, false);
        window.GetComponent<KakinShop>().PanelInit (callback);

    }

}

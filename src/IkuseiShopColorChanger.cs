/*
 * Toggles a shop background between a normal-shop color and a crystal-shop color, and resets it to
 * the normal color each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class IkuseiShopColorChanger : MonoBehaviour
{
    [SerializeField]
    Image shopBG;

    bool isCrystalShop;
    Color32 normalShopColor = new Color32(54, 113, 59, 255);
    Color32 crystalShopColor = new Color32(106, 54, 113, 255);

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Runs on every enable, so reopening the shop always starts on the normal color, whatever the
    /// last toggle was.
    /// </summary>
    private void OnEnable()
    {
        shopBG.color = normalShopColor;
        isCrystalShop = false;
    }

    public void PressKirikae()
    {
        if (isCrystalShop)
        {
            shopBG.color = normalShopColor;
        }
        else
        {
            shopBG.color = crystalShopColor;
        }
        isCrystalShop = !isCrystalShop;
    }

}

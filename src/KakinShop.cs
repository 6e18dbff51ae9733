/*
 * Shop panel controller: PanelInit runs first to set the crystal text, the ads-removal button
 * state and the close callback; the buy and restore buttons forward to a NewKakinManager found in
 * the scene, then refresh the crystal text or the ads button from save data; SelfDestroy runs the
 * stored callback and removes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class KakinShop : MonoBehaviour
{

    [SerializeField]
    Text crystalAmountText;

    [SerializeField]
    Button reStoreButton;

    [SerializeField]
    GameObject koukokuBuyButton;

    UnityAction endCall;

    //init
    public void PanelInit(UnityAction callback)
    {

        reStoreButton.gameObject.SetActive(false);
        // Any nonzero adsRemoveBoolInt counts as purchased and keeps the button hidden.
        if (SavableSingleton<SaveData>.Instance.adsRemoveBoolInt != 0)
        {
            //すでに広告非表示を買ってたら消す
            koukokuBuyButton.SetActive(false);
        }
        else
        {
            koukokuBuyButton.SetActive(true);
        }

        SoundManager.Instance.PlaySystemSE(0);
        crystalAmountText.text = "x " + SavableSingleton<SaveData>.Instance.crystal;

        endCall = callback;

    }

    public void BuyCrystal(int num)
    {
        NewKakinManager kakinManager = FindObjectOfType<NewKakinManager>();
        if (kakinManager != null)
        {
            kakinManager.PressNonKakin(num);
        }
        // The text refreshes even when no manager is found, then simply showing the unchanged
        // saved count.
        crystalAmountText.text = "x " + SavableSingleton<SaveData>.Instance.crystal;
    }

    //広告ボタン
    public void BuyAdsRemove()
    {
        //adsremove
        NewKakinManager kakinManager = FindObjectOfType<NewKakinManager>();
        if (kakinManager != null)
        {
            kakinManager.PressNonKakin(5);
        }

        if (SavableSingleton<SaveData>.Instance.adsRemoveBoolInt != 0)
        {
            //すでに広告非表示を買ってたら消す
            koukokuBuyButton.SetActive(false);
        }
    }

    public void PressReStoreButton()
    {
        NewKakinManager kakinManager = FindObjectOfType<NewKakinManager>();
        if (kakinManager != null)
        {
            kakinManager.RestoreButtonClick();
            SoundManager.Instance.PlaySystemSE(3);

            reStoreButton.gameObject.SetActive(false);
        }
        // Read after the restore call, so the button hides if the saved flag is nonzero by then.
        if (SavableSingleton<SaveData>.Instance.adsRemoveBoolInt != 0)
        {
            //すでに広告非表示を買ってたら消す
            koukokuBuyButton.SetActive(false);
        }
    }

    public void SelfDestroy()
    {

        SoundManager.Instance.PlaySystemSE(1);
        // endCall is null if PanelInit never ran, so this check lets the panel close without a
        // callback.
        if (this.endCall != null)
        {
            this.endCall();
        }

        Destroy(this.gameObject);
    }

}

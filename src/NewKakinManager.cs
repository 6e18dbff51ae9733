/*
 * Sets up Unity IAP with products listed in the Inspector, starts purchases and grants rewards
 * when a purchase completes. Awake registers each KakinItem as a consumable plus adsRemove as a
 * non-consumable, then starts initialization with this object as the listener. OnInitialized
 * stores the controller and store extensions that PressNonKakin and RestoreButtonClick use later.
 * ProcessPurchase matches the product id against the list to add crystals, or against adsRemove to
 * set the ad-removal flag, and saves each change. m_PurchaseInProgress blocks a second purchase
 * until ProcessPurchase or OnPurchaseFailed clears it.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.Audio;

/// <summary>
/// Pairs a store product id with the number of crystals granted when that product is bought.
/// </summary>
[Serializable]
public class KakinItem
{
    public string productName;
    public int amount;
}

public class NewKakinManager : MonoBehaviour, IStoreListener
{
    private IStoreController m_Controller;
    private IAppleExtensions m_AppleExtensions;
    private IMoolahExtension m_MoolahExtensions;
    private ISamsungAppsExtensions m_SamsungExtensions;
    private IMicrosoftExtensions m_MicrosoftExtensions;

    private bool m_IsGooglePlayStoreSelected;
    private bool m_IsSamsungAppsStoreSelected;
    private bool m_IsCloudMoolahStoreSelected;
    private string m_LastTransationID;
    private string m_LastReceipt;
    private string m_CloudMoolahUserName;

    private bool m_IsLoggedIn;
    private bool m_PurchaseInProgress;

    /// <summary>
    /// Set to 0 once initialization finds at least one product; otherwise it stays -1.
    /// </summary>
    private int m_SelectedItemIndex = -1;   // -1 == no product

    private Selectable m_InteractableSelectable;

    [SerializeField]
    public KakinItem[] kakinItemList;

    public string adsRemove;

    /// <summary>
    /// Unity IAP calls this after UnityPurchasing.Initialize succeeds. Until then m_Controller is
    /// null, and PressNonKakin cannot start a purchase.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // A Controller was just successfully initialized.
        // Store the Controller and Extension Provider which are passed in as vars.

        m_Controller = controller;

        // Store and define Extensions.
        m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
        m_SamsungExtensions = extensions.GetExtension<ISamsungAppsExtensions>();
        m_MoolahExtensions = extensions.GetExtension<IMoolahExtension>();
        m_MicrosoftExtensions = extensions.GetExtension<IMicrosoftExtensions>();
        m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);

        if (m_Controller.products.all.Length > 0)
        {
            m_SelectedItemIndex = 0;
        }
    }

    /// <summary>
    /// selectNum indexes m_Controller.products.all, so it must be below that array's length. The
    /// method returns early while an earlier purchase is still pending.
    /// </summary>
    public void PressNonKakin(int selectNum)
    {
        if (m_PurchaseInProgress)
        {
            return;
        }

        m_Controller.InitiatePurchase(m_Controller.products.all[selectNum]);
        // Set after InitiatePurchase. Only ProcessPurchase or OnPurchaseFailed clears it.
        m_PurchaseInProgress = true;
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        m_LastTransationID = e.purchasedProduct.transactionID;
        m_LastReceipt = e.purchasedProduct.receipt;

        // Cleared before granting rewards, so the next purchase can start even if the reward code
        // below throws.
        m_PurchaseInProgress = false;
        for (int i = 0; i < kakinItemList.Length; i++)
        {
            // The comparison is ordinal, so ids must match exactly, including case. The break
            // grants only the first matching entry; for example, buying an item whose amount is
            // 100 adds 100 to crystal.
            if (String.Equals(e.purchasedProduct.definition.id, kakinItemList[i].productName, StringComparison.Ordinal))

            {
                int num = kakinItemList[i].amount;
                SavableSingleton<SaveData>.Instance.crystal += num;
                SavableSingleton<SaveData>.Instance.Save();
                SoundManager.Instance.PlaySystemSE(4);

                break;
            }

        }

        // Checked separately from the loop, so a product id that appears both in kakinItemList and
        // as adsRemove would receive both rewards.
        if (String.Equals(e.purchasedProduct.definition.id, adsRemove, StringComparison.Ordinal))
        {
            SavableSingleton<SaveData>.Instance.adsRemoveBoolInt = 1;
            SavableSingleton<SaveData>.Instance.Save();
            SoundManager.Instance.PlaySystemSE(4);
        }
        
        // Complete tells Unity IAP the purchase is finished, so it does not call ProcessPurchase
        // for this transaction again. The rewards were already saved above.
        return PurchaseProcessingResult.Complete;
            
    }

    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        m_PurchaseInProgress = false;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Every case breaks without taking action, so after a failed initialization m_Controller
        // stays null.
        switch (error)
        {
            case InitializationFailureReason.AppNotKnown:
                break;
            case InitializationFailureReason.PurchasingUnavailable:
                break;
            case InitializationFailureReason.NoProductsAvailable:
                break;

        }
    }

    //-------------------------------------------------------------------
    public void Awake()
    {
        StandardPurchasingModule module = StandardPurchasingModule.Instance();

        var builder = ConfigurationBuilder.Instance(module);
        builder.Configure<IGooglePlayConfiguration>().SetPublicKey("GOOGLE_PLAY_PUBLIC_KEY");

        // True only on Android builds whose purchasing module targets Google Play.
        m_IsGooglePlayStoreSelected = Application.platform == RuntimePlatform.Android && module.androidStore == AndroidStore.GooglePlay;

        // kakinItemList must be filled in before Awake runs. Each entry is added under its
        // productName, with an Apple App Store id made from a fixed prefix plus the same name.
        for (int i = 0; i < kakinItemList.Length; i++)
        {
            builder.AddProduct(kakinItemList[i].productName, ProductType.Consumable, new IDs
                {
                    { "com.ralbevia.pokefarm." + kakinItemList[i].productName, AppleAppStore.Name}
                });
        }
        // As a non-consumable, adsRemove stays owned in the store and can return through a
        // restore.
        builder.AddProduct(adsRemove, ProductType.NonConsumable, new IDs
                {
                    {"com.ralbevia.pokefarm." + adsRemove, AppleAppStore.Name}
                });

        UnityPurchasing.Initialize(this, builder);
    }

    //クロスプラットフォーム (iOS と Google Play ストア) 用インアプリ課金
    //適用の復元機能
    private void OnTransactionsRestored(bool success)
    {
        SavableSingleton<SaveData>.Instance.restoreBoolInt = 1;
        SavableSingleton<SaveData>.Instance.Save();
        SoundManager.Instance.PlaySystemSE(0);
    }

    //延期処理
    private void OnDeferred(Product item)
    {
    }

    /// <summary>
    /// Chooses the restore path by store. CloudMoolah requires a logged-in user, Samsung and Apple
    /// report back through OnTransactionsRestored, Windows Store players call restore without a
    /// callback, and any platform not matched earlier falls through to the Apple extension.
    /// </summary>
    public void RestoreButtonClick()
    {
        if (m_IsCloudMoolahStoreSelected)
        {
            if (!m_IsLoggedIn)
            {
                Debug.LogError("CloudMoolah purchase restoration aborted. Login incomplete.");
                return;
            }

            m_MoolahExtensions.RestoreTransactionID((restoreTransactionIDState) =>
            {
                Debug.Log("restoreTransactionIDState = " + restoreTransactionIDState);

                // Counts as success for any state other than RestoreFailed or NotKnown.
                var success = restoreTransactionIDState != RestoreTransactionIDState.RestoreFailed &&
                          restoreTransactionIDState != RestoreTransactionIDState.NotKnown;
                OnTransactionsRestored(success);

                return;
            });
        }
        else if (m_IsSamsungAppsStoreSelected)
        {
            m_SamsungExtensions.RestoreTransactions(OnTransactionsRestored);
        }
        else if (Application.platform == RuntimePlatform.WSAPlayerX86 ||
            Application.platform == RuntimePlatform.WSAPlayerX64 ||
            Application.platform == RuntimePlatform.WSAPlayerARM)
        {
            m_MicrosoftExtensions.RestoreTransactions();
        }
        else
        {
            m_AppleExtensions.RestoreTransactions(OnTransactionsRestored);
        }
    }



}

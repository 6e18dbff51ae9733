// Stand-in for Unity IAP (UnityEngine.Purchasing): initializes with the configured products; every purchase is
// answered unpaid (OnPurchaseFailed) unless a test has set UnityPurchasing.NextPurchasePaid; restores nothing.
// Answers arrive on a later frame, as from a store.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum AndroidStore { NotSpecified, GooglePlay, AmazonAppStore, UDP }
    public enum RestoreTransactionIDState { NoTransactionNeedRestore, RestoreSucceed, RestoreFailed, NotKnown }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
        void RegisterPurchaseDeferredListener(Action<Product> callback);
    }
    public interface IMoolahExtension : IStoreExtension { void RestoreTransactionID(Action<RestoreTransactionIDState> result); }
    public interface ISamsungAppsExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IMicrosoftExtensions : IStoreExtension { void RestoreTransactions(); }

    public interface IStoreConfiguration { }
    public interface IGooglePlayConfiguration : IStoreConfiguration { void SetPublicKey(string key); }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public ProductType type { get; private set; }
        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }
        public Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class ProductCollection
    {
        public Product[] all { get; private set; }
        public ProductCollection(Product[] all) { this.all = all; }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }
        public PurchaseEventArgs(Product p) { purchasedProduct = p; }
    }

    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly List<KeyValuePair<string, string>> ids = new List<KeyValuePair<string, string>>();
        public void Add(string id, params string[] stores) { foreach (var s in stores) ids.Add(new KeyValuePair<string, string>(s, id)); }
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return ids.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return ids.GetEnumerator(); }
    }

    public static class AppleAppStore { public const string Name = "AppleAppStore"; }

    public class StandardPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() { return instance; }
        /// <summary>
        /// This is always GooglePlay here, while Unity IAP reports the store the build targets.
        /// </summary>
        public AndroidStore androidStore { get { return AndroidStore.GooglePlay; } }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        readonly GooglePlayConfiguration googlePlay = new GooglePlayConfiguration();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

        /// <summary>
        /// Any T gets the one Google Play configuration object, so asking for another configuration
        /// interface throws an invalid cast. SetPublicKey does nothing.
        /// </summary>
        public T Configure<T>() where T : IStoreConfiguration { return (T)(object)googlePlay; }

        /// <summary>
        /// The per-store IDs are ignored, so each product is known only by its own id.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }

        class GooglePlayConfiguration : IGooglePlayConfiguration { public void SetPublicKey(string key) { } }
    }

    public static class UnityPurchasing
    {
        // Only a test sets this: the next InitiatePurchase is then paid and goes to ProcessPurchase.
        internal static bool NextPurchasePaid;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var products = new List<Product>();
            foreach (var d in builder.products) products.Add(new Product(d));
            var store = new Store(listener, new ProductCollection(products.ToArray()));
            Debug.Log("[IAP] Initialize with " + products.Count + " products");
            Store.Later(() => listener.OnInitialized(store, store));
        }

        class Store : IStoreController, IExtensionProvider, IAppleExtensions, IMoolahExtension, ISamsungAppsExtensions, IMicrosoftExtensions
        {
            readonly IStoreListener listener;
            int transactions;

            public Store(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(Product product)
            {
                bool paid = NextPurchasePaid;
                NextPurchasePaid = false;
                Debug.Log("[IAP] Purchase " + product.definition.id + (paid ? ": paid" : ": not paid"));
                if (paid)
                {
                    product.transactionID = "T" + (++transactions);
                    // The receipt carries Store and TransactionID but no Payload, unlike a Unity
                    // IAP receipt, so receipt validation has nothing to check.
                    product.receipt = "{\"Store\":\"fake\",\"TransactionID\":\"" + product.transactionID + "\"}";
                    // The returned PurchaseProcessingResult is ignored. A Pending answer is never
                    // offered again, while Unity IAP redelivers unfinished purchases at the next
                    // initialization.
                    Later(() => listener.ProcessPurchase(new PurchaseEventArgs(product)));
                }
                else
                {
                    Later(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
                }
            }

            public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

            /// <summary>
            /// The callback is dropped, so no purchase is ever reported as deferred.
            /// </summary>
            public void RegisterPurchaseDeferredListener(Action<Product> callback) { }
            public void RestoreTransactions(Action<bool> callback) { Debug.Log("[IAP] Restore: nothing to restore"); Later(() => callback(true)); }
            public void RestoreTransactionID(Action<RestoreTransactionIDState> result) { Later(() => result(RestoreTransactionIDState.NoTransactionNeedRestore)); }
            public void RestoreTransactions() { Debug.Log("[IAP] Restore: nothing to restore"); }

            // Runs `a` on the next frame from a hidden object, as a store answers asynchronously.
            internal static void Later(Action a)
            {
                var go = new GameObject("[UnityPurchasing]");
                Object.DontDestroyOnLoad(go);
                go.AddComponent<StoreAnswer>().answer = a;
            }
        }
    }

    public class StoreAnswer : MonoBehaviour
    {
        internal Action answer;

        void Update()
        {
            var a = answer;
            answer = null;
            Destroy(gameObject);
            if (a != null) a();
        }
    }
}

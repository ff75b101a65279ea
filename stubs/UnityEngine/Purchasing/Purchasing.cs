// Stand-in for the Unity engine's in-app purchasing (UnityEngine.Purchasing): a store with no payment behind it.
// Every purchase comes back unpaid (payment declined); only a test's own call to StandInStore.MarkPaid lets a
// product's next purchase go through.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum AppStore
    {
        GooglePlay
    }

    public enum FakeStoreUIMode
    {
        StandardUser
    }

    public enum ProductType
    {
        Consumable
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        PaymentDeclined,
        DuplicateTransaction
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public sealed class StandardPurchasingModule
    {
        private static readonly StandardPurchasingModule s_Instance = new StandardPurchasingModule();

        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance() => s_Instance;

        public AppStore appStore => AppStore.GooglePlay;

        public FakeStoreUIMode useFakeStoreUIMode { get; set; }
    }

    public sealed class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> m_Products = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        /// <summary>
        /// The module argument is ignored here; in Unity it supplies the store the builder
        /// configures.
        /// </summary>
        public static ConfigurationBuilder Instance(StandardPurchasingModule first) => new ConfigurationBuilder();

        /// <summary>
        /// The product type is dropped here, while Unity keeps it on the product definition.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            m_Products.RemoveAll(p => p.id == id);
            m_Products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public sealed class ProductDefinition
    {
        internal ProductDefinition(string id)
        {
            this.id = id;
            storeSpecificId = id;
        }

        public string id { get; }

        public string storeSpecificId { get; }
    }

    public sealed class ProductMetadata
    {
        internal ProductMetadata(string title)
        {
            localizedTitle = title;
        }

        // The store has no price list: the callers fall back to the prices their own server sends.
        public string localizedPriceString => string.Empty;

        public string localizedTitle { get; }

        public string localizedDescription => string.Empty;

        public string isoCurrencyCode => string.Empty;

        public decimal localizedPrice => 0m;
    }

    public sealed class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata(definition.id);
        }

        public ProductDefinition definition { get; }

        public ProductMetadata metadata { get; }

        /// <summary>
        /// Always true in this stub; in Unity it reflects whether the store offered the product.
        /// </summary>
        public bool availableToPurchase => true;

        public string transactionID { get; internal set; }

        public string receipt { get; internal set; }
    }

    public sealed class ProductCollection
    {
        private readonly Product[] m_Products;

        internal ProductCollection(IEnumerable<Product> products)
        {
            m_Products = products.ToArray();
        }

        public Product[] all => (Product[]) m_Products.Clone();

        public Product WithID(string id) => m_Products.FirstOrDefault(p => p.definition.id == id);
    }

    public sealed class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(string productId);
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product i, PurchaseFailureReason p);

        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public static class UnityPurchasing
    {
        // The store answers on the next frame, as a real store answers later on the main thread.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StandInStore(listener, builder.m_Products);
            EngineLoop.Post(() => {
                if (builder.m_Products.Count == 0)
                    listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                else
                    listener.OnInitialized(store, store);
            });
        }
    }

    // The store behind UnityPurchasing. A purchase is declined unless a test marked the product as paid.
    public sealed class StandInStore : IStoreController, IExtensionProvider
    {
        private static readonly HashSet<string> s_Paid = new HashSet<string>();
        private static int s_NextTransaction;

        private readonly IStoreListener m_Listener;
        private readonly ProductCollection m_Products;

        internal StandInStore(IStoreListener listener, IEnumerable<ProductDefinition> definitions)
        {
            m_Listener = listener;
            m_Products = new ProductCollection(definitions.Select(d => new Product(d)));
        }

        // For tests only: the next purchase of this product is paid.
        public static void MarkPaid(string productId)
        {
            lock (s_Paid)
                s_Paid.Add(productId);
        }

        public ProductCollection products => m_Products;

        public void InitiatePurchase(string productId)
        {
            var product = m_Products.WithID(productId);
            bool paid;
            lock (s_Paid)
                paid = product != null && s_Paid.Remove(productId);
            EngineLoop.Post(() => {
                if (product == null) {
                    m_Listener.OnPurchaseFailed(new Product(new ProductDefinition(productId)),
                        PurchaseFailureReason.ProductUnavailable);
                    return;
                }
                if (!paid) {
                    m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                var transaction = "standin." + ++s_NextTransaction;
                product.transactionID = transaction;
                product.receipt = UnityEngine.Advertisements.MiniJSON.Json.Serialize(new Dictionary<string, object> {
                    {"Store", "StandInStore"},
                    {"TransactionID", transaction},
                    {"Payload", transaction}
                });
                // The returned result is ignored here; in Unity, Pending keeps the transaction
                // open until it is confirmed.
                m_Listener.ProcessPurchase(new PurchaseEventArgs(product));
            });
        }
    }
}

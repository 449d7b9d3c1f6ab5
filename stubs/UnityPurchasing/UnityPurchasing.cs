// Stand-in for the store of Unity IAP (UnityEngine.Purchasing), only what PurchaseController calls:
// initialising reports the products, which have no localized prices (empty strings); a purchase
// fails as unpaid unless a test's own call to UnityPurchasing.ApprovePayments approves payments,
// and then it completes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; } = "";
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        /// <summary>
        /// Always true here; in Unity IAP it reflects what the store reported for that product.
        /// </summary>
        public bool availableToPurchase => true;
    }

    public class ProductCollection
    {
        internal readonly List<Product> m_All = new List<Product>();

        public Product WithID(string id) => m_All.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> m_Products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            m_Products.Add(new ProductDefinition { id = id, type = type });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        static bool s_PaymentsApproved;

        /// <summary>Only a test calls this: while approved, purchases are paid and complete.</summary>
        public static void ApprovePayments(bool approved) => s_PaymentsApproved = approved;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store(listener);
            store.products.m_All.AddRange(builder.m_Products.Select(d => new Product { definition = d }));
            Debug.Log("Store: initialized with " + builder.m_Products.Count + " products");
            // The listener hears back at once, inside Initialize, and always with success; in
            // Unity IAP the answer arrives later from the store and may be a failure.
            listener.OnInitialized(store);
        }

        class Store : IStoreController
        {
            readonly IStoreListener m_Listener;

            public Store(IStoreListener listener)
            {
                m_Listener = listener;
            }

            public ProductCollection products { get; } = new ProductCollection();

            public void InitiatePurchase(Product product)
            {
                Debug.Log("Store: purchase of " + product.definition.id + (s_PaymentsApproved ? " paid" : " unpaid"));
                if (s_PaymentsApproved) m_Listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                else m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}

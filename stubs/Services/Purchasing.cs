// Stand-in for Unity IAP (UnityEngine.Purchasing) and the phone's billing service behind it.
// UnityPurchasing.Initialize answers OnInitialized with the configured products, each available at the
// store's price and holding no receipt. The stand-in's own store never takes payment: InitiatePurchase
// answers OnPurchaseFailed. The one seam, UnityPurchasing.billingStore, lets a test supply another store.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    // The store-specific extensions (Apple, Google): src calls none of them.
    public interface IExtensionProvider { }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

        ConfigurationBuilder() { }

        public HashSet<ProductDefinition> products { get { return new HashSet<ProductDefinition>(definitions); } }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (string.IsNullOrEmpty(id)) throw new ArgumentException("product id is empty", nameof(id));
            if (!definitions.Any(d => d.id == id)) definitions.Add(new ProductDefinition(id, id, type));
            return this;
        }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId, ProductType type) { this.id = id; this.storeSpecificId = storeSpecificId; this.type = type; }
        public string id { get; }
        public string storeSpecificId { get; }
        public ProductType type { get; }
    }

    public class ProductMetadata
    {
        public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal localizedPrice)
        {
            localizedPriceString = priceString; localizedTitle = title; localizedDescription = description; isoCurrencyCode = currencyCode; this.localizedPrice = localizedPrice;
        }
        public string localizedPriceString { get; }
        public string localizedTitle { get; }
        public string localizedDescription { get; }
        public string isoCurrencyCode { get; }
        public decimal localizedPrice { get; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, ProductMetadata metadata, string receipt)
        {
            this.definition = definition; this.metadata = metadata; this.receipt = receipt;
        }
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        public bool availableToPurchase { get { return metadata != null; } }
        public string receipt { get; internal set; }
        public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }
    }

    public class ProductCollection
    {
        readonly Product[] items;
        internal ProductCollection(Product[] items) { this.items = items; }
        public Product[] all { get { return items; } }
        public Product WithID(string id) { return items.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
        public Product purchasedProduct { get; }
    }

    // The seam: the billing service that UnityPurchasing talks to. Not part of Unity IAP.
    public interface IBillingStore
    {
        // What the store sells the product for, or null when it does not sell it.
        ProductMetadata Describe(ProductDefinition product);
        // The receipt the player already holds for the product, or null.
        string Receipt(ProductDefinition product);
        // Asks the player to pay: the receipt when paid; null when not, with the reason.
        string Purchase(ProductDefinition product, out PurchaseFailureReason reason);
    }

    public static class UnityPurchasing
    {
        // The billing service behind purchases; null means the stand-in's own store, which never takes payment.
        public static IBillingStore billingStore { get; set; }

        internal static IBillingStore store { get { return billingStore ?? UnpaidStore.instance; } }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var products = builder.products.Select(d => new Product(d, store.Describe(d), store.Receipt(d))).ToArray();
            Debug.Log("UnityPurchasing. " + products.Count(p => p.availableToPurchase) + " of " + products.Length + " products on sale");
            if (!products.Any(p => p.availableToPurchase)) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
            else listener.OnInitialized(new Controller(listener, new ProductCollection(products)), new Extensions());
        }

        public static void Reset() { billingStore = null; }

        class Extensions : IExtensionProvider { }

        class Controller : IStoreController
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; }

            public Controller(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

            public void InitiatePurchase(Product product)
            {
                PurchaseFailureReason reason = PurchaseFailureReason.ProductUnavailable;
                string receipt = product != null && product.availableToPurchase ? store.Purchase(product.definition, out reason) : null;
                if (receipt == null)
                {
                    Debug.Log("UnityPurchasing. " + (product == null ? "no product" : product.definition.id) + " not bought: " + reason);
                    listener.OnPurchaseFailed(product, reason);
                    return;
                }
                product.receipt = receipt;
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
        }

        // The stand-in's own store: sells each product at a price by its type, holds no receipts, and
        // declines every payment, since nothing here can pay.
        sealed class UnpaidStore : IBillingStore
        {
            public static readonly UnpaidStore instance = new UnpaidStore();

            public ProductMetadata Describe(ProductDefinition product)
            {
                decimal price = product.type == ProductType.Consumable ? 0.99m : product.type == ProductType.NonConsumable ? 1.99m : 4.99m;
                return new ProductMetadata("$" + price.ToString("0.00", CultureInfo.InvariantCulture), product.id, product.id, "USD", price);
            }

            public string Receipt(ProductDefinition product) { return null; }

            public string Purchase(ProductDefinition product, out PurchaseFailureReason reason)
            {
                reason = PurchaseFailureReason.PaymentDeclined;
                return null;
            }
        }
    }
}

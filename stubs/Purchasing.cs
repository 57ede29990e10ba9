// Stand-in for the Unity IAP store (UnityEngine.Purchasing), a billing stand-in: it answers unpaid, so every
// purchase fails, unless a test's own call sets StandInStore.approves. Restoring finds nothing to restore.
namespace UnityEngine.Purchasing
{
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

	public interface IExtensionProvider
	{
		T GetExtension<T>();
	}

	public interface IAppleExtensions
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, PaymentDeclined, UserCancelled, Unknown }

	public static class AppleAppStore { public const string Name = "AppleAppStore"; }
	public static class GooglePlay { public const string Name = "GooglePlay"; }

	// Store-specific product ids, by store name.
	public class IDs : Dictionary<string, string>
	{
		public new void Add(string id, string store) => this[store] = id;
	}

	public class ProductDefinition
	{
		public string id, storeSpecificId;
	}

	public class Product
	{
		public ProductDefinition definition = new ProductDefinition();
		public bool availableToPurchase = true;
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();

		public Product WithID(string id) => all.Find(p => p.definition.id == id);
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public class ConfigurationBuilder
	{
		internal readonly ProductCollection products = new ProductCollection();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			var store = Application.platform is RuntimePlatform.IPhonePlayer or RuntimePlatform.OSXPlayer ? AppleAppStore.Name : GooglePlay.Name;
			products.all.Add(new Product { definition = { id = id, storeSpecificId = storeIDs.GetValueOrDefault(store, id) } });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		// The store answers the listener on the next frame, as a real store answers later.
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) =>
			Engine.Run(Answer(new StandInStore { listener = listener, products = builder.products }), null);

		static IEnumerator<object> Answer(StandInStore store)
		{
			yield return null;
			store.listener.OnInitialized(store, store);
		}
	}

	public class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
	{
		// Only a test's own call sets this: the store then approves purchases.
		public static bool approves;
		internal IStoreListener listener;
		public ProductCollection products { get; internal set; }

		public void InitiatePurchase(Product product)
		{
			if (approves)
				listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			else
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
		}

		public T GetExtension<T>() => (T)(object)this;

		public void RestoreTransactions(Action<bool> callback) => callback(true);
	}
}

namespace UnityEngine.Purchasing.Security
{
	// Imported by Purchaser.cs and not used: this type only makes the namespace resolve.
	class Unused { }
}

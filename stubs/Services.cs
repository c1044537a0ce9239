// Stand-ins for the services the game talks to: Unity Ads, Unity Analytics, Unity IAP, the VR
// device and the game's online server. None is the real thing: an ad is ready and reports
// Finished unless a test says otherwise, the store never takes payment, there is no VR device,
// and every request is only logged.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool IsReady(string placementId) { return Engine.adsReady; }

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Debug.Log("Ad shown: " + placementId);
			showOptions.resultCallback(Engine.adResult);
		}
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData = null)
		{
			Debug.Log("Analytics: " + customEventName + (eventData == null ? "" : " " + string.Join(", ", eventData)));
		}
	}
}

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum InitializationFailureReason { PurchasingUnavailable }
	public enum PurchaseFailureReason { PaymentDeclined }

	public interface IExtensionProvider { }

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
		void InitiatePurchase(string productId);
	}

	public class ProductDefinition { public string id; }
	public class ProductMetadata { public string localizedPriceString; }

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata;
	}

	public class ProductCollection
	{
		internal Product[] all;
		public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal List<string> ids = new List<string>();
		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type) { ids.Add(id); return this; }
	}

	/// <summary>
	/// Prices come from the store's catalogue in Engine.prices (unknown gives ""); every purchase
	/// answers unpaid.
	/// </summary>
	public static class UnityPurchasing
	{
		class Store : IStoreController
		{
			internal IStoreListener listener;
			public ProductCollection products { get; internal set; }

			public void InitiatePurchase(string productId)
			{
				Debug.Log("Store asked to sell " + productId);
				listener.OnPurchaseFailed(products.WithID(productId), PurchaseFailureReason.PaymentDeclined);
			}
		}

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Product[] all = builder.ids.Select(id => new Product
			{
				definition = new ProductDefinition { id = id },
				metadata = new ProductMetadata { localizedPriceString = Engine.prices.TryGetValue(id, out string price) ? price : "" }
			}).ToArray();
			listener.OnInitialized(new Store { listener = listener, products = new ProductCollection { all = all } }, null);
		}
	}
}

namespace UnityEngine.VR
{
	public enum VRNode { RightHand }

	public static class VRSettings
	{
		public static bool enabled { get { return false; } }
	}

	public static class InputTracking
	{
		public static Vector3 GetLocalPosition(VRNode node) { return Vector3.zero; }
		public static Quaternion GetLocalRotation(VRNode node) { return Quaternion.identity; }
	}
}

/// <summary>
/// The game's online server, not rebuilt: a request is logged.
/// </summary>
public class Server
{
	public static Server SS = new Server();

	public void Req(int id, object data, Action<object> callback)
	{
		Debug.Log("Server request " + id);
	}
}

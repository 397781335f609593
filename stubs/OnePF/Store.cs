// Stand-in for the OpenIAB in-app billing plug-in (namespace OnePF). No store is reached and
// nothing is ever paid: a purchase prints that it was not paid and raises no event.
using System;
using System.Collections.Generic;

namespace OnePF
{
	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "com.google.play";
	}

	public class Options
	{
		public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
	}

	public class Purchase
	{
		public string Sku;
	}

	public class Inventory
	{
		readonly List<Purchase> owned = new List<Purchase>();

		public List<Purchase> GetAllPurchases() => owned;
	}

	public static class OpenIABEventManager
	{
		public static event Action billingSupportedEvent;
#pragma warning disable CS0067 // only a paid purchase raises these, and none is paid here
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<Purchase> purchaseSucceededEvent;
#pragma warning restore CS0067
		public static event Action<Inventory> queryInventorySucceededEvent;

		internal static void BillingSupported() => billingSupportedEvent?.Invoke();
		internal static void QueryInventorySucceeded(Inventory inventory) => queryInventorySucceededEvent?.Invoke(inventory);
	}

	public static class OpenIAB
	{
		/// <summary>
		/// mapSku ignores its arguments, whereas the plug-in records the SKU mapping.
		/// </summary>
		public static void mapSku(string sku, string storeName, string storeSku) { }

		public static void init(Options options) => OpenIABEventManager.BillingSupported();

		/// <summary>
		/// queryInventory ignores the SKUs and reports an empty inventory at once, whereas the
		/// plug-in queries the store.
		/// </summary>
		public static void queryInventory(string[] skus) => OpenIABEventManager.QueryInventorySucceeded(new Inventory());

		public static void purchaseProduct(string sku, string developerPayload) => Console.WriteLine("Store: " + sku + " not paid");

		public static void consumeProduct(Purchase purchase) => Console.WriteLine("Store: " + purchase.Sku + " consumed");
	}
}

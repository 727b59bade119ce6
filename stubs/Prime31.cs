// Stand-in for the Prime31 Google In-App Billing plug-in (Google Play billing, a billing service, is not rebuilt): every purchase answers unpaid; only a test's own call raises a success or an inventory.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId;
	}

	public class GoogleSkuInfo
	{
	}

	public static class GoogleIAB
	{
		public static void init(string publicKey) => Debug.Log("GoogleIAB.init " + publicKey);

		/// <summary>
		/// This fails inside the call, while the real plug-in reports the outcome later through
		/// these events.
		/// </summary>
		public static void purchaseProduct(string sku, string developerPayload)
		{
			Debug.Log("GoogleIAB.purchaseProduct " + sku + ": unpaid");
			GoogleIABManager.purchaseFailed("unpaid", 1);
		}
	}

	public static class GoogleIABManager
	{
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;

		public static void purchaseSucceeded(GooglePurchase purchase) => purchaseSucceededEvent?.Invoke(purchase);
		public static void purchaseFailed(string error, int response) => purchaseFailedEvent?.Invoke(error, response);
		public static void queryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) => queryInventorySucceededEvent?.Invoke(purchases, skus);
		public static void queryInventoryFailed(string error) => queryInventoryFailedEvent?.Invoke(error);
	}

	public static class Utils
	{
		public static void logObject(object obj) => Debug.Log(obj is IEnumerable<object> items ? string.Join(", ", items) : obj);
	}
}

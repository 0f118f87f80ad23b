// Stand-in for Prime31's Google in-app billing plugin (not the real Prime31 plugin); it answers unpaid.
using System.Collections.Generic;
using System.Text.Json;
using Prime31;
using UnityEngine;

public static class GoogleIAB
{
	// Only a test may set this: purchases then complete with purchase data awaiting verification.
	public static bool testPays;
	public static readonly List<string> requestedProducts = new List<string>();
	public static readonly List<string> consumedProducts = new List<string>();

	static GoogleIAB()
	{
		EngineHost.Resetting += () =>
		{
			testPays = false;
			requestedProducts.Clear();
			consumedProducts.Clear();
		};
	}

	/// <summary>
	/// Raises billingSupportedEvent synchronously inside this call, where the plugin answers later
	/// through events, and ignores publicKey.
	/// </summary>
	public static void init(string publicKey)
	{
		Debug.Log("GoogleIAB init");
		GoogleIABManager.raiseBillingSupported();
	}

	public static void queryInventory(string[] skus)
	{
		// Ignores skus and reports an empty inventory.
		GoogleIABManager.raiseQueryInventorySucceeded(new List<GooglePurchase>(), new List<GoogleSkuInfo>());
	}

	public static void purchaseProduct(string sku)
	{
		requestedProducts.Add(sku);
		if (!testPays)
		{
			GoogleIABManager.raisePurchaseFailed("User canceled (billing stand-in: unpaid)", 1);
			return;
		}
		string purchaseData = JsonSerializer.Serialize(new Dictionary<string, object>
		{
			{ "orderId", "TEST." + requestedProducts.Count },
			{ "productId", sku },
			{ "purchaseState", 0 },
			{ "purchaseToken", "test-token-" + requestedProducts.Count }
		});
		GoogleIABManager.raisePurchaseCompleteAwaitingVerification(purchaseData, "test-signature");
	}

	public static void consumeProduct(string sku)
	{
		consumedProducts.Add(sku);
		GoogleIABManager.raiseConsumePurchaseSucceeded(new GooglePurchase { productId = sku });
	}
}

// Stand-in for Prime31's Google in-app billing event hub (not the real Prime31 plugin).
using System;
using System.Collections.Generic;
using Prime31;

#pragma warning disable 0067
/// <summary>
/// Only five of the nine events have raise methods; billingNotSupported, queryInventoryFailed,
/// purchaseSucceeded and consumePurchaseFailed are never raised.
/// </summary>
public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void raiseBillingSupported()
	{
		billingSupportedEvent?.Invoke();
	}

	internal static void raiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		queryInventorySucceededEvent?.Invoke(purchases, skus);
	}

	internal static void raisePurchaseCompleteAwaitingVerification(string purchaseData, string signature)
	{
		purchaseCompleteAwaitingVerificationEvent?.Invoke(purchaseData, signature);
	}

	internal static void raisePurchaseFailed(string error, int errorCode)
	{
		purchaseFailedEvent?.Invoke(error, errorCode);
	}

	internal static void raiseConsumePurchaseSucceeded(GooglePurchase purchase)
	{
		consumePurchaseSucceededEvent?.Invoke(purchase);
	}
}

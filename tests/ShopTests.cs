/*
 * Checks the in-app shop and the one-time gun offer by tapping their handlers. It then reads what
 * the billing class recorded as requested and consumed, the analytics events, the receipt-server
 * request bodies and the saved coins. OpenShop loads the Menus scene and activates InAppScreen,
 * with Constants.CashSelected choosing which panel opens first.
 */
using System.Threading;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	/// <summary>
	/// These run parallel to products: tapping the offer at index i must request the product at the
	/// same index, in this order.
	/// </summary>
	static readonly string[] offers = { "OfferCoin0Selected", "Offer1Selected", "Offer2Selected", "Offer3Selected", "Offer4Selected",
		"OfferCoin5Selected", "OfferCoin6Selected", "Offer5Selected", "Offer6Selected", "Offer7Selected", "Offer8Selected",
		"Offer9Selected", "Offer10Selected", "Offer11Selected", "removeAdsSelected" };
	static readonly string[] products = { "sz3d00011", "sz3d0001", "sz3d0002", "sz3d0003", "sz3d0004", "sz3d0005", "ac0007",
		"sz3d00012", "sz3d0006", "sz3d0007", "sz3d0008", "sa3d0009", "sz3d00010", "ac0014", "sz3d.noads" };

	static GameObject OpenShop(bool cash)
	{
		Load("Menus");
		Constants.CashSelected = cash;
		GameObject shop = Find("InAppScreen");
		shop.SetActive(true);
		Wait(0.1f);
		return shop;
	}

	[Fact]
	public void ShopOpensItsPanelAndEachOfferFailsUnpaid()
	{
		GameObject shop = OpenShop(true);
		Assert.True(Find("CashPanel").activeSelf);
		Assert.False(Find("CoinsPanel").activeSelf);
		Tap("InAppScreen", "OnBuyCoinClicked");
		Assert.True(Find("CoinsPanel").activeSelf);
		Assert.False(Find("CashPanel").activeSelf);
		foreach (string offer in offers)
			Tap("InAppScreen", offer);
		Assert.Equal(products, GoogleIAB.requestedProducts);
		// With no payment, each offer logs exactly one Design::Fail event and credits nothing.
		Assert.Equal(offers.Length, GA.Events.FindAll(e => e == "Design::Fail").Count);
		Assert.Equal(0, PreferenceManager.getPlayerCoins() + PreferenceManager.getPlayerCash());
		Tap("InAppScreen", "OnClosePressed");
		Assert.False(shop.activeSelf);
		NoScriptErrors();
	}

	[Fact]
	public void PaidPurchaseIsRefusedByTheReceiptServerAndCreditsNothing()
	{
		OpenShop(false);
		GoogleIAB.testPays = true;
		Tap("InAppScreen", "Offer4Selected");
		// The purchase result arrives over time, so each round sleeps 10 ms of real time and
		// advances 0.1 s of game time. The loop runs for up to 300 rounds, until the purchase
		// message is logged.
		for (int i = 0; i < 300 && !Logged("Fake Purchase"); i++)
		{
			Thread.Sleep(10);
			Wait(0.1f);
		}
		Assert.True(Logged("Fake Purchase"));
		string body;
		lock (ReceiptServer.requests)
			body = Assert.Single(ReceiptServer.requests);
		Assert.Contains("sz3d0004", body);
		Assert.Contains("test-signature", body);
		// The server refuses the receipt, so no coins, no consumed product and no Success event
		// follow.
		Assert.Equal(0, PreferenceManager.getPlayerCoins());
		Assert.Empty(GoogleIAB.consumedProducts);
		Assert.DoesNotContain(GA.Events, e => e.EndsWith("Success"));
	}

	[Fact]
	public void ClosestOfferIsTheFirstPackThatCoversTheNeedElseTheLast()
	{
		// Each need maps to the first pack that covers it. 14 and 15 coins pick different packs,
		// 891 coins picks sz3d0005 and 20001 cash picks sz3d0006. 2000000 cash is beyond every
		// pack, so it falls back to the last one, sz3d00010.
		AdManager.showClosestOffer(true, 14);
		AdManager.showClosestOffer(true, 15);
		AdManager.showClosestOffer(true, 891);
		AdManager.showClosestOffer(false, 20001);
		AdManager.showClosestOffer(false, 2000000);
		Assert.Equal(new[] { "sz3d00011", "sz3d0001", "sz3d0005", "sz3d0006", "sz3d00010" }, GoogleIAB.requestedProducts);
	}

	[Fact]
	public void OneTimeOfferBuysGunThreeAtAQuarterOfItsPrice()
	{
		// Index 2 holds the price of gun 3. Starting with 5 coins above a quarter of that price
		// leaves exactly 5 after buying.
		int price = STATCONSTANTS.gunCoinPrice[2] / 4;
		PlayerPrefs.SetInt("PlayerCoins", price + 5);
		Load("Menus");
		Assert.Equal(price.ToString(), Find("txtDiscountedPrice").GetComponent<TextMesh>().text);
		Tap("OneTimeOffer", "OnBuy");
		Assert.True(PreferenceManager.getIsGunUnLocked(3));
		Assert.Equal(3, PreferenceManager.getSelectedGun());
		Assert.Equal(5, PreferenceManager.getPlayerCoins());
		Assert.Equal("5", Find("Coins").GetComponent<TextMesh>().text);
		Assert.True(Find("boughtDialog").activeSelf);
		Assert.False(Find("Lock3").activeSelf);
		Assert.Empty(GoogleIAB.requestedProducts);
	}

	[Fact]
	public void OneTimeOfferWithoutCoinsOffersCoinsAndClosesOnlyOnConfirm()
	{
		// The player is 176 coins short, so buying opens the coins panel and requests sz3d0004
		// instead of unlocking the gun.
		PlayerPrefs.SetInt("PlayerCoins", STATCONSTANTS.gunCoinPrice[2] / 4 - 176);
		Load("Menus");
		Tap("OneTimeOffer", "OnBuy");
		Assert.True(Find("InAppScreen").activeSelf && Find("CoinsPanel").activeSelf);
		Assert.Equal(new[] { "sz3d0004" }, GoogleIAB.requestedProducts);
		Assert.False(PreferenceManager.getIsGunUnLocked(3));
		Wait(1.5f);
		Assert.Equal(0, Find("InAppScreen").transform.localPosition.y, 1);
		// The first close only dismisses the coin screen. Later closes go through warningDialog,
		// where Yes keeps the offer open, and No hides it and clears isOneTimeShowing.
		Tap("OneTimeOffer", "OnClose");
		Assert.False(Find("InAppScreen").activeSelf || Find("warningDialog").activeSelf);
		Tap("OneTimeOffer", "OnClose");
		Assert.True(Find("warningDialog").activeSelf);
		Tap("OneTimeOffer", "OnCloseYes");
		Assert.False(Find("warningDialog").activeSelf);
		Assert.True(Find("OneTimeOffer").activeSelf);
		Tap("OneTimeOffer", "OnClose");
		Tap("OneTimeOffer", "OnCloseNo");
		Assert.False(Find("OneTimeOffer").activeSelf);
		Assert.False(Constants.isOneTimeShowing);
	}
}

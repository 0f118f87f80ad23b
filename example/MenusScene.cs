/*
 * Builds the menu scene in code: shared managers, an in-app handler reused if one exists, an ad
 * manager tagged for lookup, then the top bar, store and level map. Here the map gets no result
 * screen. The main menu, in-app screen and one-time offer are wired to those pieces and to one
 * another, each Filled after its explicit fields are set.
 */
using UnityEngine;

// The scene "Menus": main menu, top bar, level map, store, in-app screen and the one-time offer on top.
public static class MenusScene
{
	public static void Build()
	{
		Scenes.Managers();
		// Keep reuses an InAppHandler that came along from an earlier scene rather than making a
		// second one.
		SceneKit.Keep<InAppHandler>("InAppHandler");
		GameObject upsight = SceneKit.Make("UpsightManager");
		upsight.tag = "UpsightManager";
		upsight.AddComponent<UpsightAdmanager>();

		TopBarScript bar = Scenes.TopBar(true);
		StoreScript store = Scenes.Store(bar, null);
		LevelSelection map = Scenes.LevelMap(bar, store, null);

		GameObject go = SceneKit.Make("MainMenu", null, SceneKit.UI);
		MainMenu menu = go.AddComponent<MainMenu>();
		menu.btnPlay = SceneKit.Button("PlayButton", go, go);
		menu.SigIn_Btn = SceneKit.Button("SignInButton", go, go);
		SceneKit.Button("StoreButton", go, go);
		SceneKit.Button("LeaderboardButton", go, go);
		SceneKit.Button("AchievementsButton", go, go);
		menu.BootomBar = SceneKit.Tween(SceneKit.Make("BottomBar", go));
		menu.uiCamera = SceneKit.Make("UICamera", go, false);
		menu.StorePrefab = store.gameObject;
		menu.levelMap = map.gameObject;
		menu.topBar = bar;
		bar.MainMenu = menu;

		GameObject shop = SceneKit.Make("InAppScreen", null, SceneKit.UI, false);
		SceneKit.Fill(shop.AddComponent<InAppScreenHandler>());
		SceneKit.Fill(bar);

		GameObject offerGo = SceneKit.Make("OneTimeOffer", null, SceneKit.UI);
		OneTimeScript offer = offerGo.AddComponent<OneTimeScript>();
		GameObject[] guns = new GameObject[STATCONSTANTS.gunAttack.Length];
		for (int i = 0; i < guns.Length; i++)
			guns[i] = SceneKit.Make("OfferGun" + (i + 1), offerGo);
		// Set assigns these fields by reflection, so they may be non-public.
		SceneKit.Set(offer, "Guns", guns);
		SceneKit.Set(offer, "CoinBuyPanel", shop);
		offer.topBar = bar;
		SceneKit.Fill(offer, "boughtDialog warningDialog");
	}
}

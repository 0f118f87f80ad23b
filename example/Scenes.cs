using UnityEngine;
using Object = UnityEngine.Object;

// The game's two scenes, built in code as their scene files would hold them; parts both scenes share.
public static class Scenes
{
	public static void Register()
	{
		EngineHost.RegisterScene("Menus", MenusScene.Build);
		EngineHost.RegisterScene("LoadingScene", LoadingScene.Build);
	}

	// Analytics and Tapdaq keep themselves across scenes, so a scene makes them only when none came along.
	public static void Managers()
	{
		SceneKit.Make<EnergyHandler>("EnergyHandler");
		SceneKit.Keep<GAManager>("GAManager");
		if (Object.FindObjectOfType<TapdaqTest>() != null)
			return;
		TapdaqTest tapdaq = SceneKit.Make<TapdaqTest>("TapdaqTest");
		tapdaq.Adpanel_MainMenu = SceneKit.Make("MainMenuAdPanel", tapdaq.gameObject, false);
		tapdaq.Adpanel_LevelWinFail1 = SceneKit.Make("LevelWinFailAdPanel", tapdaq.gameObject, false);
		SceneKit.Tween(tapdaq.Adpanel_MainMenu);
		SceneKit.Tween(tapdaq.Adpanel_LevelWinFail1);
		tapdaq.tag_MainMenu = "mainmenu";
		tapdaq.tag_LevelWinFail1 = "levelwinfail";
		SceneKit.Fill(tapdaq, "Adpanel ad camera adSprite_LevelWinFail1 adSprite_MainMenu");
	}

	public static TopBarScript TopBar(bool active)
	{
		GameObject go = SceneKit.Make("TopBar", null, SceneKit.UI, active);
		TopBarScript bar = go.AddComponent<TopBarScript>();
		bar.btnBack = SceneKit.Button("BackButton", go, go, false);
		bar.txtCash = SceneKit.Text("Cash", go);
		bar.txtCash.tag = "Cash";
		bar.txtCoins = SceneKit.Text("Coins", go);
		bar.txtCoins.tag = "Coin";
		return bar;
	}

	// The gun shop; hud is set in the level only.
	public static StoreScript Store(TopBarScript bar, HudScript hud)
	{
		GameObject go = SceneKit.Make("Store", null, SceneKit.UI, false);
		StoreScript store = go.AddComponent<StoreScript>();
		int guns = STATCONSTANTS.gunAttack.Length;
		store.Locks = new GameObject[guns];
		store.gunSlots = new Transform[guns];
		for (int i = 0; i < guns; i++)
		{
			store.gunSlots[i] = SceneKit.Make("GunSlot" + (i + 1), go, new Vector3(100 * i, 0, 0)).transform;
			store.Locks[i] = SceneKit.Make("Lock" + (i + 1), store.gunSlots[i].gameObject);
		}
		SceneKit.Button("StorePlay", go, go);
		store.topBar = bar;
		store.hud = hud;
		SceneKit.Fill(store);
		bar.storeScript = store;
		return store;
	}

	// The map of 11 level nodes; result is the level's result screen (none over the main menu).
	public static LevelSelection LevelMap(TopBarScript bar, StoreScript store, GameObject result)
	{
		GameObject go = SceneKit.Make("LevelMap", null, SceneKit.UI, false);
		LevelSelection map = go.AddComponent<LevelSelection>();
		map.levels = new GameObject[11];
		for (int i = 0; i < 11; i++)
		{
			map.levels[i] = SceneKit.Button("Level" + (i + 1), go, go);
			map.levels[i].transform.localPosition = new Vector3(60 * i, 0, 0);
			map.levels[i].AddComponent<tk2dSprite>();
		}
		map.Dot = SceneKit.Make("Dot", go, false);
		map.topBar = bar;
		map.store = store;
		map.levelCompletefail = result;
		map.tweenTime = 0.5f;
		SceneKit.Fill(map, "", "levelCompletefail");
		bar.levelMap = go;
		return map;
	}
}

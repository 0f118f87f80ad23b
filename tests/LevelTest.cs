using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Helpers shared by the level, player and result tests.
public abstract class LevelTest : GameTest
{
	protected static void Prefs(int level, bool tutorialShown = true)
	{
		PlayerPrefs.SetInt("GameTutorialShown", tutorialShown ? 1 : 0);
		PlayerPrefs.SetInt("LevelNumber", level);
	}

	// Loads the level, closes the store and waits until the guns are up at the first station.
	protected static PlayerScript AtStation(int level)
	{
		Prefs(level);
		Load("LoadingScene");
		return StorePlay();
	}

	protected static PlayerScript StorePlay()
	{
		Tap("StorePlay", "onPlayPressed");
		for (int i = 0; i < 120 && !Find("HudItems").activeSelf; i++)
			Wait(0.25f);
		Assert.True(Find("HudItems").activeSelf);
		return Get<PlayerScript>();
	}

	protected static string Text(string name)
	{
		return Find(name).GetComponent<TextMesh>().text;
	}

	protected static EnemyScript LiveEnemy()
	{
		return Object.FindObjectsOfType<EnemyScript>().FirstOrDefault(e => e.gameObject.activeInHierarchy && e.health > 0);
	}

	protected static void Aim(EnemyScript e)
	{
		Find("PlayerCamera").transform.LookAt(e.transform.position + new Vector3(0, 0.81f, 0));
	}

	// Aims at a live enemy and fires, as a player would, until the result screen shows.
	protected static void FireAtEnemies(float seconds)
	{
		for (float t = 0; t < seconds && !Find("LevelCompleteFail").activeSelf; t += 0.3f)
		{
			if (Find("NewUnitPanel").activeSelf)
				Tap("NewUnitPanel", "onYes");
			EnemyScript e = LiveEnemy();
			if (e != null)
			{
				Aim(e);
				Tap("BtnFire", "onFirePressed");
			}
			Wait(0.3f);
		}
		Assert.True(Find("LevelCompleteFail").activeSelf);
	}

	protected static void WaitFor(System.Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += 0.25f)
			Wait(0.25f);
		Assert.True(done());
	}
}

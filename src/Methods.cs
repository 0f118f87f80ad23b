/*
 * Static helpers for random numbers, sound and particles, pausing, scene loading and a counting
 * text animation. The sound, particle and destroy helpers skip null arguments.
 */
using System.Collections;
using UnityEngine;

public static class Methods
{
	public static void Shuffle<T>(T[] array)
	{
		// This is a Fisher-Yates shuffle: the integer Random.Range excludes its maximum, so j runs
		// from 0 to i.
		for (int i = array.Length - 1; i > 0; i--) {
			int j = Random.Range(0, i + 1);
			T temp = array[i];
			array[i] = array[j];
			array[j] = temp;
		}
	}

	public static int getRandomNumber(int min, int max)
	{
		// Adding 1 makes max inclusive: (1, 3) gives 1, 2 or 3.
		return Random.Range(min, max + 1);
	}

	public static void playSound(AudioSource sound)
	{
		if (sound != null)
			sound.Play();
	}

	public static void stopSound(AudioSource sound)
	{
		if (sound != null)
			sound.Stop();
	}

	public static void playParticles(ParticleSystem particles, bool play)
	{
		if (particles == null)
			return;
		if (play)
			particles.Play();
		else
			particles.Stop();
	}

	public static HudScript getHud()
	{
		GameObject hud = GameObject.FindGameObjectWithTag("Hud");
		return hud != null ? hud.GetComponent<HudScript>() : null;
	}

	public static int GetNewUnitDirection(Transform unit)
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player == null)
			return 1;
		// Gives 1 when the unit is at or right of the player's local x axis and 2 when left. It
		// also gives 1 when nothing is tagged Player.
		return player.transform.InverseTransformPoint(unit.position).x >= 0 ? 1 : 2;
	}

	public static void pauseGame()
	{
		// A time scale of 0 stops scaled time. countText uses real time, so it still runs while
		// paused.
		Time.timeScale = 0;
	}

	public static void resumeGame()
	{
		Time.timeScale = 1;
	}

	public static void LoadScene(string scene)
	{
		Application.LoadLevel(scene);
	}

	public static void DestroyObj(GameObject obj)
	{
		if (obj != null)
			Object.Destroy(obj);
	}

	public static void AnimateText(this MonoBehaviour behaviour, TextMesh text, int from, int to, float seconds)
	{
		behaviour.StartCoroutine(countText(text, from, to, seconds));
	}

	static IEnumerator countText(TextMesh text, int from, int to, float seconds)
	{
		float start = Time.realtimeSinceStartup;
		float t = 0;
		while (t < 1) {
			// t is the share of real time elapsed. Counting 0 to 100 over 2 s shows 25 after 0.5
			// s, and seconds of 0 or less jump straight to the end value.
			t = seconds > 0 ? Mathf.Clamp01((Time.realtimeSinceStartup - start) / seconds) : 1;
			text.text = Mathf.RoundToInt(Mathf.Lerp(from, to, t)).ToString();
			yield return null;
		}
	}
}

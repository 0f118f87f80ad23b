/*
 * Tracks a player energy value that refills both while the game runs and while it is away, saving
 * it through PreferenceManager. The last-seen time is saved to PlayerPrefs as a binary DateTime
 * string. On resume or Awake, the elapsed wall-clock seconds are turned into refilled energy.
 * Update then adds energy from real time each frame and publishes the seconds left until full in a
 * static field.
 */
using System;
using UnityEngine;

public class EnergyHandler : MonoBehaviour {

	public static EnergyHandler Instance { get; private set; }

	public const float MAX_ENERGY = 100;

	public const float ENERGY_PER_LEVEL = 10f;

	public const float TIME_PER_ONE_ENERGY = 30f; // in seconds

	/// <summary>
	/// Seconds until energy reaches MAX_ENERGY at one point per 30 s. For example, energy 40 gives
	/// (100 - 40) * 30 = 1800.
	/// </summary>
	public static float REMAINING_TIME_IN_SECONDS = 0;

	private DateTime currentDate;
	private DateTime oldDate;
	private float prevSecElapsed;
	private float dtEstimated;
	private float previousRealTime;

	/// <summary>
	/// Seconds of absence that refill from empty to full. 3000 / 100 = 30 s per point, matching
	/// TIME_PER_ONE_ENERGY.
	/// </summary>
	private float MAX_SEC_TO_REFILL_ENERGY = 3000;

	private float currentEnergy;
	
	void Awake()
	{
		Instance = this;
		// Runs the resume path once at startup, so stored energy and the offline refill are loaded
		// before the first Update.
		OnApplicationPause (false);
	}

	public static EnergyHandler GetInstance()
	{
		if (Instance == null)
						Instance = new GameObject ("EnergyHandler").AddComponent<EnergyHandler> ();
		return Instance;
	}

	void OnApplicationQuit()
	{
		saveTime ();
		saveEnergy ();
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus) {
			saveTime ();
			saveEnergy ();
		}
		else
		{
			readStartingTime ();
			setStartingEnergy ();
			saveTime ();
			// Resets the frame-delta baseline so the first Update after resuming measures from
			// now, keeping away time from being counted both here and through the saved date.
			previousRealTime = Time.realtimeSinceStartup;
		}
	}

	void Update()
	{
		dtEstimated = Time.realtimeSinceStartup-previousRealTime;
		previousRealTime = Time.realtimeSinceStartup;
		currentEnergy +=  dtEstimated/TIME_PER_ONE_ENERGY;		
		currentEnergy = currentEnergy>=MAX_ENERGY?MAX_ENERGY:currentEnergy;
		REMAINING_TIME_IN_SECONDS = (MAX_ENERGY-currentEnergy)*TIME_PER_ONE_ENERGY;
	}
	
	private void setStartingEnergy()
	{
		float calcEnergy = 0;
		// Offline refill example: 1500 s away gives 1500 / 3000 * 100 = 50 points, added to the
		// saved value and capped at 100.
		if (prevSecElapsed >= MAX_SEC_TO_REFILL_ENERGY)			
			calcEnergy = MAX_ENERGY;
		else calcEnergy = (prevSecElapsed/MAX_SEC_TO_REFILL_ENERGY) * MAX_ENERGY;
		
		float energy = PreferenceManager.getEnergy();
		energy += calcEnergy;
		energy = energy>=MAX_ENERGY?MAX_ENERGY:energy;			
		
		PreferenceManager.setEnergy (energy);
		currentEnergy = energy;
	}

	public void fillFullEnergy()
	{
		currentEnergy = MAX_ENERGY;
		PreferenceManager.setEnergy (currentEnergy);
	}

	public void saveEnergy()
	{
		PreferenceManager.setEnergy (currentEnergy);
	}
	
	public void consumeEnergyForLevel()
	{
		currentEnergy -= ENERGY_PER_LEVEL;
		PreferenceManager.setEnergy (currentEnergy);
		saveTime ();
	}
	
	public bool isEnergyAvailable()
	{
		return currentEnergy >= ENERGY_PER_LEVEL;
	}

	public float getEnergyInPercent()
	{
		return (currentEnergy/MAX_ENERGY);
	}
	
	private void readStartingTime()
	{
		currentDate = System.DateTime.Now;		
		// If no time has been saved yet, the default is the current time, so elapsed seconds come
		// out near zero and nothing is refilled.
		long savedTime = Convert.ToInt64(PlayerPrefs.GetString("sysString",System.DateTime.Now.ToBinary().ToString()));
		DateTime oldDate = DateTime.FromBinary(savedTime);
		TimeSpan difference = currentDate.Subtract(oldDate);
		prevSecElapsed = (float)difference.TotalSeconds;	
	}
	
	private void saveTime()
	{
		PlayerPrefs.SetString ("sysString", System.DateTime.Now.ToBinary ().ToString ());
	}
}

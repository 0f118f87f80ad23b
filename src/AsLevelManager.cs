/*
 * Works out a level's enemy mix, spawn order, health and rewards from tables indexed by enemy id.
 * Each constructor runs calculateStrategy first, because it fills individualEnemyCount,
 * totalEnemies and the boss flag. shuffleEnemyList and calculateHealth then read those values. The
 * shuffled id list is handed out one entry at a time by generateEnemyId through spawnIdCounter.
 * Per-type counts are also published to Constants.
 */
using UnityEngine;

public class AsLevelManager
{
	private const int MINIMUM_ENEMIES 		= 15;
	private const int MAXIMUM_ENEMIES 		= 150;
	private const int TOTAL_ENEMIES   		= 3;
	private const int BOSS_SHOW_LEVEL 		= 10;
	private const float BOSS_BASE_HEALTH 	= 300.0f;
	private const float BOSS_HEALTH_STEP 	= 50.0f;


	private int[] unitIds								= {0,1,2,3,4,5,6};
	private float[] baseHealthArray 					= {32f,40f,48f,70f,80f,90f,115f,130f,150f};
	private float[] healthOffsetArray		 			= {3f,3f,3f,0.3f,0.4f,.5f,0.6f,0.6f,0.2f};
	private int[] unitUnlockLevelArray					= {1,3,5,7,9,11,13,15,-1};
	private int[] unitStartingCountArray					= {3,2,2,1,1,1,1,1};
	private int[] unitIncrementCountArray				= {2,2,2,3,3,3,-1,7,-1};
	private int[] unitMaxCountArray						= {7,7,7,5,5,5,-1,5,1};

	bool isBossLvl;

	float currentBossHealth;
	int currentLevel;
	int totalEnemies;
	int[] enemySpawnId;
	int[] individualEnemyCount = new int[TOTAL_ENEMIES];
	int spawnIdCounter;
	float[] currentHealthArray;
	bool lvlHasParatrooper = false;
	

	public AsLevelManager(int pLevel)
	{
		currentLevel = pLevel;
		calculateStrategy ();
		shuffleEnemyList ();
		calculateHealth ();
	}

	/// <summary>
	/// Unlike the level-taking constructor, this one also copies totalEnemies into
	/// Constants.totalEnemies.
	/// </summary>
	public AsLevelManager()
	{
		currentLevel = PreferenceManager.getLevelNumber ();
		calculateStrategy ();
		shuffleEnemyList ();
		calculateHealth ();
		Constants.totalEnemies = totalEnemies;
	}
	
	/// <summary>
	/// Sized from totalEnemies, so the counts must already add up to it. At level 3 the counts 4,
	/// 1, 0 give five slots, {0,0,0,0,1}, before the shuffle.
	/// </summary>
	public void shuffleEnemyList()
	{
		enemySpawnId = new int[totalEnemies];
		int counter = 0;
		for(int i =0;i<TOTAL_ENEMIES;i++)
		{
			for(int j = 0; j<individualEnemyCount[i];j++)
			{
				enemySpawnId[counter] = i;
				counter++;
			}
		}
		Methods.Shuffle(enemySpawnId);
	}
	
	/// <summary>
	/// In non-default mission types the list wraps back to its start when used up, so spawning
	/// never runs out. In the default mission it returns -1 once every id has been handed out.
	/// </summary>
	public int generateEnemyId()
	{
		if( Constants.currentMissionType != default(Constants.MissionType))
		{
			if(spawnIdCounter == enemySpawnId.Length) 
			{
				spawnIdCounter = 0;
				Debug.Log("reset spawn counter "+Constants.currentMissionType);
			}
		}
		else
		{
			if(spawnIdCounter == enemySpawnId.Length)
			{
				return -1;
			}

		}

		return enemySpawnId[spawnIdCounter++];
	}

	////////////////////////GAME LOGIC 

	public bool isLastShark()
	{
		return (spawnIdCounter == enemySpawnId.Length);
	}

	public int getTotalEnemies()
	{
		return totalEnemies;
	}

	/// <summary>
	/// Until the tutorial flag is set, every enemy gets a flat 30 health. After that, id must be 0
	/// to 2, the length of currentHealthArray.
	/// </summary>
	public float getEnemyHealth(int id)
	{
		if(!PreferenceManager.getGameTutorialShowin ()) {
			return 30.0f;
		} else {
			return currentHealthArray[id];
		}

	}

	/// <summary>
	/// Maps a zero count to -1, for example id 2 at level 4, where that enemy is not yet unlocked.
	/// </summary>
	public int getEnemyCount(int id)
	{
		int pCount = this.individualEnemyCount[id];
		return (pCount == 0) ? -1 : pCount;
	}


	#region HELPER METHODS
	/// <summary>
	/// Level-scaled counts use integer division: at level 6, enemy 0 gets 3 + 6/2 = 6 (cap 7) and
	/// enemy 1 gets 2 + 6/2 = 5. Levels 1 to 5, 7 and 8 then overwrite the counts and totalEnemies
	/// with fixed values. Level 6 and levels from 9 up keep the formula.
	/// </summary>
	void calculateStrategy()
	{
		for(int i = 0; i < TOTAL_ENEMIES; i++)
		{
			if(isEnemyUnlocked(i))
			{
				if(unitIncrementCountArray[i] == -1) //Condition for uniform distribution of the Units for unit for everything
				{
					individualEnemyCount[i] = 1;
				}
				else
				{
					individualEnemyCount[i] = unitStartingCountArray[i] + ((currentLevel)/unitIncrementCountArray[i]);

					if(individualEnemyCount[i] >= unitMaxCountArray[i])
					{
						individualEnemyCount[i] = unitMaxCountArray[i];
					}
				}
				totalEnemies+=individualEnemyCount[i];
			}
		}

		if(currentLevel == 1)
		{
			individualEnemyCount[0] = 8;
			totalEnemies = individualEnemyCount[0];
		}
		else if(currentLevel == 2)
		{
			individualEnemyCount[0] = 4;
			totalEnemies = individualEnemyCount[0];
		}
		else if(currentLevel == 3)
		{
			individualEnemyCount[0] = 4;
			individualEnemyCount[1] = 1;
			totalEnemies = individualEnemyCount[0] + individualEnemyCount[1];
		}
		else if(currentLevel == 4)
		{
			individualEnemyCount[0] = 4;
			individualEnemyCount[1] = 2;
			totalEnemies = individualEnemyCount[0] + individualEnemyCount[1];
		}
		else if(currentLevel == 5)
		{
			individualEnemyCount[0] = 4;
			individualEnemyCount[1] = 2;
			individualEnemyCount[2] = 1;
			totalEnemies = individualEnemyCount[0] + individualEnemyCount[1] + individualEnemyCount[2];
		}
		else if(currentLevel == 7)
		{
			individualEnemyCount[0] = 4;
			individualEnemyCount[1] = 3;
			individualEnemyCount[2] = 2;
			totalEnemies = individualEnemyCount[0] + individualEnemyCount[1] + individualEnemyCount[2];
		}
		else if(currentLevel == 8)
		{
			individualEnemyCount[0] = 4;
			individualEnemyCount[1] = 4;
			individualEnemyCount[2] = 3;
			totalEnemies = individualEnemyCount[0] + individualEnemyCount[1] + individualEnemyCount[2];
		}

		// Runs after the fixed-level overrides, so Constants receives the final counts.
		setLevelEnemiesDetails ();

		// Multiples of 10 are boss levels; calculateHealth reads this flag, so it must be set
		// before that call.
		if(currentLevel % BOSS_SHOW_LEVEL == 0)
		{
			isBossLvl = true;
		}
	}

	void setLevelEnemiesDetails()
	{
		Constants.total_count_male 		= individualEnemyCount[0];
		Constants.total_count_female 	= individualEnemyCount[1];
		Constants.total_count_fat 		= individualEnemyCount[2];
	}

	void calculateHealth()
	{
		currentHealthArray = new float[TOTAL_ENEMIES];

		for(int i=0;i<currentHealthArray.Length;i++)
		{
			// The operands are promoted to float, so the level term stays small: enemy 0 at level
			// 6 gets 32 + (6 - 1)/32 + 3 = 35.15625. Below an enemy's unlock level the numerator
			// is negative and lowers the value slightly.
			currentHealthArray[i] =  baseHealthArray[i] + ((currentLevel - unitUnlockLevelArray[i])/baseHealthArray[i]) + healthOffsetArray[i];
		}

		if(isBossLvl)
		{
			// Rises by 50 per level past 10: level 10 gives 300 and level 20 gives 800.
			currentBossHealth = BOSS_BASE_HEALTH +  (currentLevel - BOSS_SHOW_LEVEL) * BOSS_HEALTH_STEP; 
		}
	}

	bool isEnemyUnlocked(int enemyId)
	{
		if (Constants.currentMissionType == Constants.MissionType.PointAtoB && enemyId == 6)
		{ 
			return false;
		}
		return (currentLevel >= unitUnlockLevelArray[enemyId]);
	}

	public bool IsBossLevel()
	{
		return isBossLvl;
	}

	public int calculateStagebonus(float healthPercent = 100.0f)
	{
		int bonus = 1;
		if(healthPercent >= 70.0f) //if health Percent is greater than 70 then award 1 bonus star
		{
			bonus++;
		}
		if(IsBossLevel())	//if Level is a Boss Level the award 2 bonus star
		{
			bonus+= 2;
		}

		return bonus;
	}

	public int calculateStageCompletionCash()
	{
		// Random factor of about 0.5 to 0.7 applied to kill-based cash. For example, 5 male and 2
		// female kills give 50 + 120 = 170, and 170 times 0.6 is 102 after truncation.
		float pMultiply = Methods.getRandomNumber(500,700) / 1000.0f;

		float pMaleCash = Constants.kill_count_male * 10f;
		float pFemaleCash = Constants.kill_count_Female * 60f;
		float pFatCash = Constants.kill_count_Fat * 3;

		float pBaseCashEarned = (pMaleCash + pFemaleCash + pFatCash);

		int pAwardedCash = (int)(pMultiply * pBaseCashEarned);

		// On boss levels the boss health is added as cash, for example 300 at level 10, before the
		// booster multiplier and the final round-up.
		if (IsBossLevel())
			pAwardedCash += (int)getBossHealth();

		return Mathf.CeilToInt( pAwardedCash * STATCONSTANTS.cashBoosterMultiplier() );

	}

	public float getBossHealth()
	{
		return currentBossHealth;
	}

	public bool hasParatrooper()
	{
		Debug.Log ("Paratroopers : " + lvlHasParatrooper);
		return lvlHasParatrooper;
	}

	#endregion
}

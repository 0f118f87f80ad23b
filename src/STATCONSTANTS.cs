/// <summary>
/// Holds gun, armor and XP numbers. Reaching level n needs 100·n(n+1)/2 XP: 100, 300, 600 for
/// levels 1 to 3. Each kill adds 10 XP plus the bonus, and updateXpLevel climbs past every reached
/// threshold. For example, 350 XP at level 1 ends at level 3.
/// </summary>
public static class STATCONSTANTS
{
	public const int XP_PER_KILL = 10;
	public const int XP_PER_LEVEL_STEP = 100;

	public static float[] armorValue = { 20f, 40f, 60f, 80f, 100f };
	public static float[] gunAttack = { 10f, 16f, 25f, 40f };
	public static int[] gunCoinPrice = { 0, 500, 1000, 2000 };

	public static float cashBoosterMultiplier()
	{
		return 1f;
	}

	public static void calculateAndSaveXp(int kills, int bonus)
	{
		PreferenceManager.setPlayerXP(PreferenceManager.getPlayerXP() + kills * XP_PER_KILL + bonus);
	}

	public static int xpNeededForLevel(int xpLevel)
	{
		return XP_PER_LEVEL_STEP * xpLevel * (xpLevel + 1) / 2;
	}

	public static bool updateXpLevel()
	{
		int level = PreferenceManager.getXpLevel();
		int xp = PreferenceManager.getPlayerXP();
		bool raised = false;
		while (xp >= xpNeededForLevel(level)) {
			level++;
			raised = true;
		}
		if (raised) {
			PreferenceManager.setXpLevel(level);
		}
		return raised;
	}
}

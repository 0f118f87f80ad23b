/// <summary>
/// Holds the unit kinds and shared counts of enemies killed and units remaining.
/// </summary>
public static class LMC
{
	public enum UnitId { Soldier, Commando, MGJeep, RocketJeep, Tank, Copter, Plane, Boss }

	public static int g_enemiesKilled;
	public static int g_enemyUnitsRemaining;
}

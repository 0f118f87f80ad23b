// Stand-in for the GameAnalytics SDK's business events (not the real SDK).
public class GA_Business
{
	public void NewEvent(string eventName, string currency, int amount)
	{
		GA.record("Business:" + eventName + ":" + currency + ":" + amount);
	}
}

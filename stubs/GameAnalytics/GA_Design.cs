// Stand-in for the GameAnalytics SDK's design events (not the real SDK).
public class GA_Design
{
	public void NewEvent(string eventName)
	{
		GA.record("Design:" + eventName);
	}
}

// Stand-in for the GameAnalytics SDK's error events (not the real SDK).
public class GA_Error
{
	public enum SeverityType
	{
	}

	public void NewEvent(SeverityType severity, string message)
	{
		GA.record("Error:" + severity + ":" + message);
	}
}

// Stand-in for the GameAnalytics SDK's API holder (not the real SDK).
public class GA_API
{
	public readonly GA_Design Design = new GA_Design();
	public readonly GA_Business Business = new GA_Business();
	public readonly GA_Error Error = new GA_Error();
}

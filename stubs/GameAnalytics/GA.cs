// Stand-in for the GameAnalytics SDK's GA entry point (not the real SDK); it keeps the events it is given.
using System.Collections.Generic;
using UnityEngine;

public static class GA
{
	public static readonly GA_API API = new GA_API();
	public static readonly List<string> Events = new List<string>();

	static GA()
	{
		EngineHost.Resetting += Events.Clear;
	}

	internal static void record(string gaEvent)
	{
		Events.Add(gaEvent);
		Debug.Log("GA " + gaEvent);
	}
}

// Stand-in for the Tapjoy plugin (not the real Tapjoy SDK); it records the connect.
using UnityEngine;

public static class TapjoyPlugin
{
	public static string connectedAppId;

	static TapjoyPlugin()
	{
		EngineHost.Resetting += () => connectedAppId = null;
	}

	public static void RequestTapjoyConnect(string appId, string secretKey)
	{
		connectedAppId = appId;
		Debug.Log("Tapjoy connect requested: " + appId);
	}
}

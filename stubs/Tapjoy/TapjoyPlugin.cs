// Stand-in for the Tapjoy plugin (not the real Tapjoy SDK); it logs the connect.
using UnityEngine;

public static class TapjoyPlugin
{
	public static void RequestTapjoyConnect(string appId, string secretKey)
	{
		Debug.Log("Tapjoy connect requested: " + appId);
	}
}

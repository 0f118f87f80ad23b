// Stand-in for the Unity engine's Application (not the real engine): OpenURL only logs the address.
namespace UnityEngine
{
	public static class Application
	{
		public static void LoadLevel(string name) { EngineHost.LoadLevel(name); }

		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}
}

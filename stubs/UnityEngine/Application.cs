// Stand-in for the Unity engine's Application (not the real engine).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		public static readonly List<string> openedURLs = new List<string>();
		public static bool quitRequested;

		public static string loadedLevelName { get; internal set; } = "";

		public static void LoadLevel(string name) { EngineHost.LoadLevel(name); }

		public static void OpenURL(string url) { openedURLs.Add(url); }

		public static void Quit() { quitRequested = true; }
	}
}

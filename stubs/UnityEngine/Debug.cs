// Stand-in for the Unity engine's Debug (not the real engine).
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Write(message); }
		public static void LogError(object message) { Write(message); }

		internal static void Write(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			EngineHost.Log.Add(line);
			System.Console.WriteLine(line);
		}
	}
}

// Stand-in for the Unity engine's Behaviour (not the real engine).
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (this is MonoBehaviour m) EngineHost.Sync(m);
			}
		}
	}
}

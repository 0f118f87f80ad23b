// Stand-in for the Unity engine's SocialPlatforms ILocalUser (not the real engine).
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}
}

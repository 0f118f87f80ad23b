// Stand-in for the Unity engine's local social platform user (not the real engine): signing in always succeeds.
using System;

namespace UnityEngine.SocialPlatforms
{
	public class LocalUser : ILocalUser
	{
		public void Authenticate(Action<bool> callback)
		{
			callback?.Invoke(true);
		}
	}
}

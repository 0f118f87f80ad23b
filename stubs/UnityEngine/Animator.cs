// Stand-in for the Unity engine's Animator (not the real engine): no animation is played.
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public void Play(string stateName) { }
	}
}

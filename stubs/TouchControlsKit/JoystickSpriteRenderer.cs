// Stand-in for TouchControlsKit's on-screen look joystick (not the real TouchControlsKit).
using UnityEngine;

namespace TouchControlsKit.SpriteRender
{
	public class JoystickSpriteRenderer : MonoBehaviour
	{
		public bool enableAxisX = true;
		public bool inverseAxisX;
		public float dragX;

		public float axisX
		{
			get
			{
				if (!enableAxisX)
					return 0f;
				return inverseAxisX ? -dragX : dragX;
			}
		}
	}
}

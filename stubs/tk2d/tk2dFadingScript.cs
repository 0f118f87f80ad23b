// Stand-in for the 2D Toolkit fading script (not the real 2D Toolkit).
using UnityEngine;

public class tk2dFadingScript : MonoBehaviour
{
	public void startFading()
	{
	}
}

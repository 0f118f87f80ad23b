// Stand-in for 2D Toolkit's tk2dSpriteFromTexture (not the real 2D Toolkit).
using UnityEngine;

public class tk2dSpriteFromTexture : MonoBehaviour
{
	public Texture texture;

	public void ForceBuild()
	{
	}
}

// Stand-in for 2D Toolkit's tk2dSprite (not the real 2D Toolkit).
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public int spriteId;
	public Color color = Color.white;

	public void SetSprite(int newSpriteId)
	{
		spriteId = newSpriteId;
	}
}

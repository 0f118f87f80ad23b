// Stand-in for 2D Toolkit's tk2dBaseSprite (not the real 2D Toolkit).
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public int spriteId;
	public Color color = Color.white;

	public void SetSprite(int newSpriteId)
	{
		spriteId = newSpriteId;
	}
}

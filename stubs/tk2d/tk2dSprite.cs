// Stand-in for 2D Toolkit's tk2dSprite (not the real 2D Toolkit).
public class tk2dSprite : tk2dBaseSprite
{
}

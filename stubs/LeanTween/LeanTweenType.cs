// Stand-in for LeanTween's LeanTweenType (not the real library): every ease runs as linear.
public enum LeanTweenType
{
	linear,
	easeOutSine,
	easeInOutExpo,
	easeOutBack,
	easeSpring
}

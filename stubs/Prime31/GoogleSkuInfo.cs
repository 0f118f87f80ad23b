// Stand-in for Prime31's GoogleSkuInfo (not the real Prime31 plugin).
namespace Prime31
{
	public class GoogleSkuInfo
	{
	}
}

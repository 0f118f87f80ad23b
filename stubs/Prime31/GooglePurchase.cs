// Stand-in for Prime31's GooglePurchase (not the real Prime31 plugin).
namespace Prime31
{
	public class GooglePurchase
	{
		public string productId;

		public override string ToString()
		{
			return "<GooglePurchase> productId: " + productId;
		}
	}
}

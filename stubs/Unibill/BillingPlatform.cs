// Stand-in for the Unibill billing SDK (Unibill.Impl.BillingPlatform): the stores an item has an id in.
namespace Unibill.Impl
{
	public enum BillingPlatform
	{
		GooglePlay,
	}
}

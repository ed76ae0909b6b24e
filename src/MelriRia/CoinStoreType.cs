/*
 * Enumerates three coin store layouts, with explicit values zero through two.
 */
namespace MelriRia
{
	public enum CoinStoreType
	{
		REGULAR_COIN_STORE = 0,
		HORIZONTAL_OFFERS_COIN_STORE = 1,
		ONE_CLICK_COIN_STORE = 2,
	}
}

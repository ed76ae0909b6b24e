/*
 * Holds only two parameterless delegate types, for the store purchase and store closed callbacks.
 */
namespace MelriRia
{
	public class CoinStoreManager
	{
		public delegate void OnStorePurchase();

		public delegate void OnCoinStoreClosed();
	}
}

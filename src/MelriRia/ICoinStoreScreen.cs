/*
 * Exposes a coin store screen's settable purchase and close callbacks, plus its read-only store
 * type and purchased item position.
 */
using UnityEngine;

namespace MelriRia
{
	public interface ICoinStoreScreen {
		CoinStoreManager.OnStorePurchase onStorePurchase { get; set; }
		CoinStoreManager.OnCoinStoreClosed onCoinStoreClosed { get; set; }

		CoinStoreType type { get; }
		Vector3 PurchasedItemPosition { get; }
	}
}

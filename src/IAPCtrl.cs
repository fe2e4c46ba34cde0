using UnityEngine;

public class IAPCtrl {
	public static event System.Action<bool> TestTrue;
	/// <summary>
	/// Hands the purchase on to the store's billing, which answers iapResult.
	/// </summary>
	public static void BuyProduct(string productId, System.Action<bool> iapResult)
	{
		string path = string.Empty;
		if (productId == string.Empty) {
			 path = string.Empty;
		} else if (productId == string.Empty) {
			 path = string.Empty;
		}
		Billing.Purchase(productId, iapResult);
	}

}

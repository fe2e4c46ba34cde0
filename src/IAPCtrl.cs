using UnityEngine;

public class IAPCtrl {
	public static event System.Action<bool> TestTrue;
	/// <summary>
	/// Never invokes iapResult, so callers waiting on a purchase result get none.
	/// </summary>
	public static void BuyProduct(string productId, System.Action<bool> iapResult)
	{
		string path = string.Empty;
		if (productId == string.Empty) {
			 path = string.Empty;
		} else if (productId == string.Empty) {
			 path = string.Empty;
		}
	}

}

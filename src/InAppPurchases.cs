/*
 * Buys ad removal and three coin packs through StoreController, passing itself as the listener
 * that the store answers. On a paid answer, ProcessPurchase compares the product id with the
 * configured ids in turn and updates the GameStats on the kept GameManagerNew. Ad removal sets
 * RemoveAds to "True" and a pack adds its coin amount; an id that matches none changes nothing. A
 * failed purchase is only printed.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sits on the kept manager object beside GameManagerNew; buys ad removal and the coin packs through
/// the store, and grants them only when the store answers paid.
/// </summary>
public class InAppPurchases : MonoBehaviour, IStoreListener {

	static InAppPurchases instance;
	public string removeAdsId;
	public string coinsPack1Id;
	public string coinsPack2Id;
	public string coinsPack3Id;
	public int coinsPack1Amount;
	public int coinsPack2Amount;
	public int coinsPack3Amount;

	/// <summary>
	/// The instance is found once with FindObjectOfType and cached; while no InAppPurchases exists,
	/// callers get null.
	/// </summary>
	public static InAppPurchases Instance
	{
		get
		{
			if(instance == null) {
				instance = FindObjectOfType<InAppPurchases>();
			}
			return instance;
		}
	}

	public void purchaseRemoveAds () {
		StoreController.InitiatePurchase (this, removeAdsId);
	}

	public void CoinsPack1 () {
		StoreController.InitiatePurchase (this, coinsPack1Id);
	}

	public void CoinsPack2 () {
		StoreController.InitiatePurchase (this, coinsPack2Id);
	}

	public void CoinsPack3 () {
		StoreController.InitiatePurchase (this, coinsPack3Id);
	}

	public void ProcessPurchase (string productId) {
		if (productId == removeAdsId) {
			GameManagerNew.Instance.gameStats.RemoveAds = "True";
		} else if (productId == coinsPack1Id) {
			GameManagerNew.Instance.gameStats.CoinsCount += coinsPack1Amount;
		} else if (productId == coinsPack2Id) {
			GameManagerNew.Instance.gameStats.CoinsCount += coinsPack2Amount;
		} else if (productId == coinsPack3Id) {
			GameManagerNew.Instance.gameStats.CoinsCount += coinsPack3Amount;
		}
	}

	public void OnPurchaseFailed (string productId, PurchaseFailureReason reason) {
		print ("Purchase of " + productId + " failed: " + reason);
	}
}

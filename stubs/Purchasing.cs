// Stand-in for the store (billing) behind Unity IAP, which can't be had here: every purchase is answered
// as not paid. Only a test's own call may make it answer paid.
namespace UnityEngine.Purchasing
{
	public enum PurchaseFailureReason { PaymentDeclined }

	public interface IStoreListener
	{
		void ProcessPurchase(string productId);
		void OnPurchaseFailed(string productId, PurchaseFailureReason reason);
	}

	public static class StoreController
	{
		internal static bool answerPaid;

		public static void InitiatePurchase(IStoreListener listener, string productId)
		{
			Debug.Log("Store: purchase of " + productId + (answerPaid ? " paid" : " not paid"));
			if (answerPaid)
				listener.ProcessPurchase(productId);
			else
				listener.OnPurchaseFailed(productId, PurchaseFailureReason.PaymentDeclined);
		}
	}
}

// Billing stand-in for the Android in-app purchase plug-in: there is no store here, so every purchase answers
// unpaid and the listener is not called. Only a test's own call (internal, seen by the tests alone) may switch it
// to paid, and then PurchaseSuccessful(sku) is called back.
using UnityEngine;

namespace TorlaRa
{
	public static class AndroidInAppPurchases
	{
		internal static bool paidForTest;

		public static void PurchaseItem(string sku, IinAppPurchaseEvents listener)
		{
			Debug.Log("AndroidInAppPurchases.PurchaseItem: " + sku + (paidForTest ? " paid" : " unpaid"));
			if (paidForTest)
				listener.PurchaseSuccessful(sku);
		}
	}
}

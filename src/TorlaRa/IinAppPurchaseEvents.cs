using UnityEngine;

namespace TorlaRa
{
/// <summary>
/// Called with the SKU of a purchase once it succeeds.
/// </summary>
public interface IinAppPurchaseEvents
{
	
	void PurchaseSuccessful(string SKU);

}//CLASS END
}//TorlaRa NAMESPACE END

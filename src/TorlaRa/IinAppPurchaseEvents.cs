/*
 * Lets an implementing class receive the product ID of each successful purchase.
 */
namespace TorlaRa 
{
	//if you implement this interface in another class and attached then you can access product purchase on different intervals
	public interface IinAppPurchaseEvents 
	{
		void PurchaseSuccessful(string SKU); //Sku is the product Id of the Purchase Item
	};
	
	
}

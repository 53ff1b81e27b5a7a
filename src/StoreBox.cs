/*
 * Fills one store entry from the matching StoreItem. A buy tap is logged to analytics and then
 * turned into a purchase request.
 */
using UnityEngine;
using System.Linq;

public class StoreBox : MonoBehaviour
{
	public UITexture TexIcon;
	public UILabel LblTitle;
	public UILabel LblDescription;
	public UILabel LblPrice;
	public string ID = string.Empty;
	
	public void LoadItem(string ID, bool purchased)
	{
		// If no item has that ShortID, nothing is updated and ID keeps its previous value.
		StoreItem storeItem =Master.StoreItems.FirstOrDefault(item => { return item.ShortID == ID; });
		if(storeItem != null){ 
			this.ID = ID;
			TexIcon.mainTexture = (UnityEngine.Texture2D)Resources.Load("Store/" + ID);
			LblTitle.text = Localization.Get("it.cyvavan.extremelandings." + storeItem.ShortID);
			LblDescription.text = Localization.Get("it.cyvavan.extremelandings." + storeItem.ShortID+"_desc");

			// For purchased items the price label is left unchanged.
			if (!purchased)
				LblPrice.text = storeItem.FormattedPrice;

		}
	}
	
	public void BuyClick()
	{
		RAnalytics.DesignEvents("SHOP", "Choose", ID, MenuViewShopAndMore.ForProductId, null);
		// The same pair of IDs is logged a second time with the two swapped.
		RAnalytics.DesignEvents("SHOP", "ChooseFromID", MenuViewShopAndMore.ForProductId, ID, null);
		
		// Checks run in this order: busy store, then no network, then payment support. Because
		// CanMakePayments returns false, a tap with network ends in ShowNoStore.
		if (StoreManager.instance.isBusy())
		{
			Debug.Log("Store is busy...");
		}
		else
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			StoreManager.ShowNoInternet();
		}
		else
		if ((StoreManager.instance != null) && StoreManager.instance.CanMakePayments)
		{
			StoreManager.instance.PurchaseProduct(ID);
		}
		else
		{
			StoreManager.ShowNoStore();
		}
    }
}

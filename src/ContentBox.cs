/*
 * Shows one product row in the store list and keeps its status label current. LoadItem sets the
 * row's icon, localized title and shading from the product ID. Update then polls the product's
 * representative StoreItem every half second, caches it and rewrites the status label from its
 * state. BuyClick acts on that cached item, so it does nothing until a poll has found one.
 * Depending on the item's state, a tap is then ignored, opens the product's menu, opens the market
 * page, starts a restore or passes the product to the shop view.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class ContentBox : MonoBehaviour
{
	public int ProductID;
	public UITexture TexIcon;
	public UILabel LblTitle;
	public UILabel LblProductState;
	public UIWidget background;
	
	private StoreItem storeItem;
	private float buttonShopUpdateTime;
	
	public ContentBox()
	{
		// Starting above the 0.5 s period makes the first Update refresh at once. For example, 0.6
		// plus the frame time passes 0.5 and leaves about 0.1 carried over.
		this.buttonShopUpdateTime = 0.6f;
	}
	
	public void LoadItem(int _productID)
	{
		this.ProductID = _productID;
		// Odd IDs get alpha 0.01 and even IDs get 0.125, so consecutive IDs alternate row shading.
		// A negative odd ID gives remainder -1 and so gets 0.125.
		this.background.color = new Color(0f, 0f, 0f, (this.ProductID % 2 == 1) ? 0.01f : 0.125f);
		string itemName = ProductScenarioInformations.getSingleStoreItemOfProduct(this.ProductID);
		this.TexIcon.mainTexture = (Texture2D)Resources.Load("Store/" + itemName);
		this.LblTitle.text = Localization.Get("it.cyvavan.extremelandings." + itemName);
		// Cleared here and filled by the next poll. It stays blank if the item's state matches
		// none of the checks in Update.
		this.LblProductState.text = string.Empty;
	}
	
	private void Update()
	{
		this.buttonShopUpdateTime += Time.deltaTime;
		if (this.buttonShopUpdateTime > 0.5f)
		{
			// Subtracting the period instead of resetting to zero keeps the half-second cadence
			// when a frame overshoots it.
			this.buttonShopUpdateTime -= 0.5f;
			this.storeItem = ProductScenarioInformations.getBestStoreItemRepresentative(this.ProductID);
			if (this.storeItem == null)
			{
				Debug.Log("!!!  StoreItem NULL on Content Box update of productID:" + this.ProductID);
			}
			else
			{
				if (this.storeItem.StoreItemState == StoreItem.StoreItemStateEnum.NO_PURCHASED_PURCHASABLE)
				{
					this.LblProductState.text = Localization.Get("STORE_BUY");
				}
				
				if (this.storeItem.StoreItemState == StoreItem.StoreItemStateEnum.DOWNLOADING)
				{
					// Progress is clamped to 0..1 and scaled to a percentage, so a progress of
					// 0.42 passes 42 to the localized format string.
					this.LblProductState.text = string.Format(Localization.Get("STORE_DOWNLOAD"), Mathf.Clamp01(this.storeItem.DownloadProgress) * 100f);
				}
				if (this.storeItem.StoreItemState == StoreItem.StoreItemStateEnum.PURCHASED_USABLE)
				{
					this.LblProductState.text = Localization.Get("STORE_INSTALLED");
				}
				
				if (this.storeItem.StoreItemState == StoreItem.StoreItemStateEnum.NO_PURCHASED_NEED_APPLICATION_UPDATE)
				{
					this.LblProductState.text = Localization.Get("STORE_no_purchased_app_need_update");
				}
				
				if (this.storeItem.StoreItemState == StoreItem.StoreItemStateEnum.PURCHASED_NEED_RESTORE)
				{
					this.LblProductState.text = Localization.Get("STORE_purchased_product_need_update");
				}
				
				if (this.storeItem.StoreItemState == StoreItem.StoreItemStateEnum.PURCHASED_NEED_APPLICATION_UPDATE)
				{
					this.LblProductState.text = Localization.Get("STORE_purchased_app_need_update");
				}
			}
		}
	}

	public void BuyClick ()
	{
		Debug.Log("Click on " + this.ProductID + " - storeItem:" + this.storeItem);
		// Every action needs lite mode and an item found by a poll; in any other case the tap is
		// only logged.
		if (Master.LiteVersion && this.storeItem != null)
		{
			if (this.storeItem.StoreItemState == StoreItem.StoreItemStateEnum.DOWNLOADING)
			{
				return;
			}
			if (this.storeItem.StoreItemState == StoreItem.StoreItemStateEnum.PURCHASED_USABLE)
			{
				ProductMenuLink productMenuLink = ProductScenarioInformations.getMenuLink(this.ProductID);
				Debug.Log("Run menu:" + productMenuLink.menuTarget + " - " + productMenuLink.scenarioTarget);
				Master.CampaignScenario = productMenuLink.scenarioTarget;
				MenuMaster.instance.LoadView(productMenuLink.menuTarget);
				return;
			}
			if (this.storeItem.StoreItemState == StoreItem.StoreItemStateEnum.NO_PURCHASED_NEED_APPLICATION_UPDATE ||
			    this.storeItem.StoreItemState == StoreItem.StoreItemStateEnum.PURCHASED_NEED_APPLICATION_UPDATE)
			{

				Application.OpenURL(Master.MarketUrl);
				return;
			}
			if (this.storeItem.StoreItemState == StoreItem.StoreItemStateEnum.PURCHASED_NEED_RESTORE)
			{
				// StoreManager is a plain class, so its Restore coroutine must be driven by this
				// component.
				StartCoroutine(StoreManager.instance.Restore());
				return;
			}
			// Any remaining state, such as NO_PURCHASED_PURCHASABLE, opens the shop for this product.
			Debug.Log("Activate Store");
			// The static product ID is assigned before Store() runs, so at that point it refers to
			// this row.
			MenuViewShopAndMore.ProductID = this.ProductID;
			MenuViewShopAndMore.instance.Store();
		}
	}
}

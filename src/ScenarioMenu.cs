/*
 * Drives a scenario panel in the menu. It works out whether the scenario's product can be used and
 * shows either the title or the purchase box. When content changes, it fades a buttons panel out
 * and back in, then types an info text one letter at a time. Subclasses supply content through
 * virtual hooks: Update calls initInterface when the panel is fully faded out and updateInfoText
 * once it is fully faded back in. When ProductID is above zero, refreshPurchaseState must run
 * first, because Update and Shop read the store item it caches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

#pragma warning disable // disable all warnings!

public class ScenarioMenu : MonoBehaviour {
	
	/// <summary>
	/// Duration in seconds of each half of the fade, so a full out-and-in swap takes twice this
	/// (0.5 s with the default).
	/// </summary>
	public float animationTime = 0.25f;
	
	public string ScenarioID;
	
	/// <summary>
	/// Zero marks a free scenario: refreshPurchaseState treats it as usable, and neither Awake nor
	/// Update touches the shop label.
	/// </summary>
	public int ProductID;
	
	public UILabel infoLabel;
	
	public UIWidget ButtonsPanel;
	/// <summary>
	/// Time.time when the current fade half began; Update measures fade progress from it.
	/// </summary>
	protected float startTime;
	
	protected AnimationState animationState;
	
	public GameObject ScenarioPanelReference;
	
	protected bool levelLocked;
	
	protected bool purchasedAndUsable;
	
	protected StoreItem rappresentativeSI;
	
	private UILabel ButtonShopLabel;
	
	protected MenuViewWithScenarios menuViewWithScenarios;
	
	/// <summary>
	/// Starts above the 0.5 s threshold so the shop label is refreshed on the first frame it is
	/// visible, not half a second later.
	/// </summary>
	private float buttonShopUpdateTime = 0.6f;
	
	protected enum AnimationState {
		Stop, // not animating
		Out, // animating buttons out
		In // animating buttons in
	}
	
	protected virtual void Awake(){
		
		infoLabel.text = string.Empty;
		ButtonsPanel.alpha = 0;
		
		// The grandparent must hold a MenuViewWithScenarios; subclasses use it in OnEnable to wire
		// key navigation.
		menuViewWithScenarios = transform.parent.parent.GetComponent<MenuViewWithScenarios>();
		
		// Only paid scenarios need the BoxInApp/ButtonNegozio/Label hierarchy, since every later
		// use of ButtonShopLabel is guarded by ProductID > 0.
		if(ProductID>0)	ButtonShopLabel = ScenarioPanelReference.transform.Find("BoxInApp").Find("ButtonNegozio").Find("Label").GetComponent<UILabel>();
		
	}
	
	/// <summary>
	/// Sets purchasedAndUsable and toggles title against buy box; for paid products it also caches
	/// rappresentativeSI for later reads.
	/// </summary>
	public void refreshPurchaseState(){
		Transform title = ScenarioPanelReference.transform.Find("Title");
		Transform buyBox = ScenarioPanelReference.transform.Find("BoxInApp");
		
		if(ProductID==0){
			
			purchasedAndUsable = true;
			
			title.gameObject.SetActive(true);
			buyBox.gameObject.SetActive(false);
			return;
			
		}
		
		rappresentativeSI = ProductScenarioInformations.getBestStoreItemRepresentative(ProductID);
		Debug.Log("Refresh state of " + ScenarioID + ", best Store Item Rappresentative:" + rappresentativeSI);
		
		// Only PURCHASED_USABLE counts as usable; downloading, restore-needed and update-needed
		// states all keep the buy box visible.
		if(rappresentativeSI.StoreItemState == StoreItem.StoreItemStateEnum.PURCHASED_USABLE){
			purchasedAndUsable = true;
			
			title.gameObject.SetActive(true);
			buyBox.gameObject.SetActive(false);
		}else{
			purchasedAndUsable = false;
			
			title.gameObject.SetActive(false);
			buyBox.gameObject.SetActive(true);
		}
		
	}
	
	protected virtual bool isLevelLocked(){
		if(!purchasedAndUsable) return true;
		return false;
	}
	
	protected virtual string getInfoText(){
		return string.Empty;
	}
	
	// if returns 0 the text is shown always, in other cases is shown only the same id
	protected virtual int getInfoTextMessageId(){
		return 0;
	}
	
	/// <summary>
	/// The text is wrapped to the label before typing starts, so every partial string shown is a
	/// prefix of the final wrapped text.
	/// </summary>
	protected virtual void updateInfoText(){
		
		// animate text
		
		string wrapped;
		
		infoLabel.Wrap(getInfoText(), out wrapped);
		
		infoLabel.text = string.Empty;
		
		StartCoroutine(animateText(wrapped, getInfoTextMessageId()));
		
	}
	
	/// <summary>
	/// Polled every frame by animateText with the id captured at start; returning false stops
	/// typing and clears the label. The base version never cancels.
	/// </summary>
	protected virtual bool canContinueWriteInfoText(int messageId){
		return true;
	}
	
	/// <summary>
	/// After a 0.5 s delay, reveals the message at 0.01 s per character, so a 200-character text
	/// takes 2 s.
	/// </summary>
	protected IEnumerator animateText(string message, int _messageId){
		
		int messageId = _messageId;
		
		yield return new WaitForSeconds(0.5f);
		
		float timeForLetter = 0.01f;
		
		float startTime = Time.time;
		
		float normalizedTime = 0;
		
		float totalTime = message.Length * timeForLetter;
		
		while(normalizedTime < 1 && canContinueWriteInfoText(messageId)){
			
			normalizedTime = Mathf.Clamp01((Time.time - startTime) / totalTime);
			
			int length = (int)(message.Length * normalizedTime);
			string partial = message.Substring(0, length);
			
			// Bracket tags must not appear half-written. If the prefix holds more '[' than ']', it
			// is extended to the next ']' and startTime moves back by the skipped characters.
			// Example: "ab[b]cd" at length 3 gives "ab[" with one open tag, so closeIndex is 4,
			// the label shows "ab[b]", and startTime drops by 0.01 s.
			int locked = partial.Count(a => a == '[');
			int unlocked = partial.Count(a => a == ']');
			
			if(unlocked < locked){
				int closeIndex = message.IndexOf(']', length);
				partial = message.Substring(0, closeIndex+1);
				startTime -= (closeIndex - length) * timeForLetter;
			}
			
			infoLabel.text = partial;
			
			yield return null;
			
		}
		
		// A cancelled run clears the label so no stale partial text stays on screen.
		if(!canContinueWriteInfoText(messageId)){
			infoLabel.text = string.Empty;
		}
		
	}
	
	protected bool purchased_deprecated(){
		return ProductScenarioInformations.isProductPurchased(ProductID);
	}
	
	/// <summary>
	/// Called while the panel is at zero alpha, so subclasses can rebuild buttons unseen.
	/// </summary>
	protected virtual void initInterface(){
		
	}
	
	void Update() {
		
		// update shop_button text
		if(ProductID>0 && ButtonShopLabel.gameObject.activeInHierarchy){
			
			buttonShopUpdateTime += Time.deltaTime;
			// Subtracting 0.5 rather than resetting to zero keeps the polling on a steady
			// half-second cadence even when frame times vary.
			if(buttonShopUpdateTime > 0.5f){
				
				buttonShopUpdateTime -= 0.5f;
				
				if(rappresentativeSI.StoreItemState == StoreItem.StoreItemStateEnum.PURCHASED_USABLE){
					// Becoming usable hides BoxInApp, which deactivates the label, so this polling
					// stops.
					refreshPurchaseState();
				}else if(rappresentativeSI.StoreItemState == StoreItem.StoreItemStateEnum.DOWNLOADING){
					// The format argument is a percentage: a progress of 0.42 passes 42.
					ButtonShopLabel.text = string.Format(Localization.Get("STORE_DOWNLOAD"), Mathf.Clamp01(rappresentativeSI.DownloadProgress)* 100f);
				}else if(rappresentativeSI.StoreItemState == StoreItem.StoreItemStateEnum.NO_PURCHASED_NEED_APPLICATION_UPDATE || rappresentativeSI.StoreItemState == StoreItem.StoreItemStateEnum.PURCHASED_NEED_APPLICATION_UPDATE || rappresentativeSI.StoreItemState == StoreItem.StoreItemStateEnum.PURCHASED_NEED_RESTORE){
					ButtonShopLabel.text = Localization.Get("STORE_UPDATE");
				}else{
					ButtonShopLabel.text = Localization.Get("shop_button");
				}
				
			}
			
		}
		
		// The fade runs as Out (alpha 1 to 0), then a content swap, then In (alpha 0 to 1), then
		// Stop.
		if(animationState == AnimationState.Stop) return;
		
		if(animationState == AnimationState.Out){
			
			float normalizedTime = Mathf.Clamp01((Time.time - startTime) / animationTime);
			
			ButtonsPanel.alpha = 1 - normalizedTime;
			
			// The exact comparison works because Clamp01 returns exactly 1 once the elapsed time
			// reaches animationTime.
			if(normalizedTime == 1){
				initInterface();
				StopCoroutine("animateText");
				infoLabel.text = string.Empty;
				animationState = AnimationState.In;
				startTime = Time.time;
			}
			
		}else{
			
			float normalizedTime = Mathf.Clamp01((Time.time - startTime) / animationTime);
			
			ButtonsPanel.alpha = normalizedTime;
			
			if(normalizedTime == 1){
				animationState = AnimationState.Stop;
				// Typing starts only once the panel is fully visible.
				updateInfoText();
			}
			
		}
		
	}

	/// <summary>
	/// Acts only in the lite version. Update-needed states open the market page. Restore-needed or
	/// downloading items open ShopAndMore on panel 0, starting a restore first when one is needed.
	/// Any other state opens panel 1. The current view's name is stored as SourceMenu.
	/// </summary>
	public void Shop(){
		
		
		if(Master.LiteVersion){
			
			if(rappresentativeSI.StoreItemState == StoreItem.StoreItemStateEnum.NO_PURCHASED_NEED_APPLICATION_UPDATE ||
			   rappresentativeSI.StoreItemState == StoreItem.StoreItemStateEnum.PURCHASED_NEED_APPLICATION_UPDATE){
				Application.OpenURL(Master.MarketUrl);
				return;
			}else if(rappresentativeSI.StoreItemState == StoreItem.StoreItemStateEnum.PURCHASED_NEED_RESTORE ||
			         rappresentativeSI.StoreItemState == StoreItem.StoreItemStateEnum.DOWNLOADING){
				
				if(rappresentativeSI.StoreItemState == StoreItem.StoreItemStateEnum.PURCHASED_NEED_RESTORE){
					StartCoroutine(StoreManager.instance.Restore());
				}
				
				MenuViewShopAndMore.SourceMenu = MenuMaster.instance.ActiveMenuView.name;
				MenuViewShopAndMore.ProductID = ProductID;
				MenuViewShopAndMore.TargetPanel = 0;
				MenuMaster.instance.LoadView("ShopAndMore");
				
				return;
				
			}else{
				
				MenuViewShopAndMore.SourceMenu = MenuMaster.instance.ActiveMenuView.name;
				MenuViewShopAndMore.ProductID = ProductID;
				MenuViewShopAndMore.TargetPanel = 1;
				MenuMaster.instance.LoadView("ShopAndMore");
				
			}
			
		}
	}
	
}

/*
 * Builds the shop-and-more menu screen, which has three panels: a store list of purchasable
 * products, a content panel and a list of other games. InitView resets the panels and picks the
 * one to open. It clears the item grids and schedules reposShop or reposMoreGames after a short
 * delay. It also starts checkMoreGames, which downloads a text list of games and caches it in
 * PlayerPrefs under "moregames" for reposMoreGames to read. Both list builders append item prefabs
 * to grids and link each new button below the previous one through the shared field last. The
 * static ProductID chooses how the store list is grouped and ordered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class MenuViewShopAndMore : MenuView
{
	/// <summary>
	/// Indexes into Panels; TargetPanel holds one of these values.
	/// </summary>
	public const int CONTENT_PANEL = 0;
	public const int SHOP_PANEL = 1;
	public const int OTHER_GAMES = 2;

	/// <summary>
	/// View that Back returns to when ProductID is not -1; when empty, Back goes to "Home".
	/// </summary>
	public static string SourceMenu = string.Empty;
	public List<GameObject> Panels;
	public MenuCrossFade CrossFade;
	public UILabel LblAds;
	public GameObject BtnContent;
	public GameObject BtnStore;
	public GameObject BtnMore;
	public GameObject BtnBack;
	public UIScrollView ScrollViewShop;
	public GameObject gridShop;
	public UIScrollView ScrollViewContent;
	public GameObject gridContent;
	public UIScrollView ScrollViewMoreGames;
	public GameObject gridMoreGames;
	/// <summary>
	/// Panel currently shown; CrossFadeMiddle hides it before showing nextPanel.
	/// </summary>
	protected GameObject ActivePanel;
	/// <summary>
	/// Set by Content, Store or More and read by CrossFadeMiddle, so it must be set before a
	/// cross-fade reaches its middle.
	/// </summary>
	private GameObject nextPanel;

	/// <summary>
	/// Selects the store layout in reposShop: 0 is the default list, -1 the home-landing layout, -2
	/// the no-ads popup, and a positive value groups offers around that product.
	/// </summary>
	public static int ProductID = 0;
	public static string ForProductId = string.Empty;
	public static int TargetPanel = CONTENT_PANEL;

	public static MenuViewShopAndMore instance;

	public GameObject ButtonRestore;

	/// <summary>
	/// Tail of the focus chain being built: each new item button is linked below it and then
	/// becomes the new tail.
	/// </summary>
	private UIButtonKeysE last;
	
	public override void InitView ()
	{
		instance = this;

		iAD.HideBannerIfNeeded();

		base.InitView();

		// All panels are hidden first so that only the chosen one ends up active.
		foreach (GameObject panel in Panels) {
			panel.SetActive(false);
		}

        // TargetPanel is overwritten here, so InitView always opens the more-games panel and takes
        // the OTHER_GAMES branch below.
        TargetPanel = OTHER_GAMES;

		ActivePanel = Panels[TargetPanel];
		ActivePanel.SetActive(true);

		// Children are gathered into a list before destroying, so the transform's child collection
		// is not altered while it is enumerated.
		var DestroyList = new List<GameObject>(); 
		if(TargetPanel == SHOP_PANEL)
		{
			FirstControlFocus = BtnStore;
			foreach (Transform t in gridShop.transform) 
			{
				DestroyList.Add(t.gameObject);
			}
			foreach(GameObject g in DestroyList)
				NGUITools.Destroy(g);
			
			Invoke("reposShop",0.1f);
		}

	    if (TargetPanel == OTHER_GAMES)
	    {
	        FirstControlFocus = BtnMore;
	        foreach (Transform t in gridShop.transform)
	        {
	            DestroyList.Add(t.gameObject);
	        }
	        foreach (GameObject g in DestroyList)
	            NGUITools.Destroy(g);

	        // Runs 0.1 s later, after gridMoreGames has been cleared below and Unity has processed
	        // the destroys at frame end.
	        Invoke("reposMoreGames", 0.1f);
	    }

        ButtonRestore.SetActive(false);

		// The ads label shows only when Master.Ads is true.
		LblAds.enabled = Master.Ads;

		DestroyList = new List<GameObject>(); 
		foreach (Transform t in gridMoreGames.transform) 
		{
			DestroyList.Add(t.gameObject);
		}
		foreach(GameObject g in DestroyList)
			NGUITools.Destroy(g);

		// The download runs alongside the rebuild. reposMoreGames reads whatever list is cached
		// when it fires, so a newly fetched list appears only the next time the grid is rebuilt.
		StartCoroutine(checkMoreGames());
	}

	/// <summary>
	/// Appends a section header row to the shop grid. It does not touch the focus chain, so moving
	/// between item buttons skips headers.
	/// </summary>
	private void addSpace(string scenario, int color)
	{
		GameObject obj = NGUITools.AddChild(gridShop.gameObject,(GameObject) Resources.Load("Menu/StoreItemSpace"));
		StoreSpace box = obj.GetComponent<StoreSpace>();
		box.LoadItem(scenario, color);
	}

    /// <summary>
    /// Appends one store row for scenario and links its button below last. It picks the purchased
    /// prefab when Master.PurchasedItems holds the scenario name with the fixed prefix. last must
    /// be non-null; reposShop seeds it with BtnStore.
    /// </summary>
    private void addProduct(string scenario)
	{
	    bool isPurchased = Master.PurchasedItems.Where(a => a.Equals("it.cyvavan.extremelandings." + scenario)).FirstOrDefault() != null;

        GameObject obj = NGUITools.AddChild(gridShop.gameObject,(GameObject) Resources.Load("Menu/StoreItem" + (isPurchased ? "Purchased" : string.Empty)));
		StoreBox box = obj.GetComponent<StoreBox>();
	    box.LoadItem(scenario, isPurchased);

		obj.GetComponentInChildren<UIButtonKeysE>().selectOnUp = last;
		last.selectOnDown = obj.GetComponentInChildren<UIButtonKeysE>();
	    last = obj.GetComponentInChildren<UIButtonKeysE>();
	}

	/// <summary>
	/// Rebuilds the store list into gridShop. It logs a view event labelled from ProductID, builds
	/// the catalogue of ShopOrder entries and adds the visible rows in one of four layouts chosen
	/// by ProductID. It then appends a purchased section, ends the focus chain at BtnMore and
	/// repositions the grid.
	/// </summary>
	private void reposShop()
	{
		StoreManager.isRestoring = false;

		// A positive ID below the table length maps to the first table entry for that ID; 0, -1
		// and -2 have fixed labels, and any other value gets a catch-all label.
		if (ProductID >= 1 && ProductID < ProductScenarioInformations.StoreItemsThatContainsProductId.Length)
		{
			ForProductId = ProductScenarioInformations.StoreItemsThatContainsProductId[ProductID][0];
		}
		else if (ProductID == 0)
		{
			ForProductId = "Home";
		}
		else if (ProductID == -1)
		{
			ForProductId = "Landnow";
		}
		else if (ProductID == -2)
		{
			ForProductId = "PopupNoAds";
		}
		else
		{
			ForProductId = "Unknow";
		}

		RAnalytics.DesignEvents("SHOP", "View", ForProductId);

		// Seeds the focus chain so the first row links up to the store tab button.
		last = BtnStore.GetComponent<UIButtonKeysE>();

		// Constructor arguments are product key, tier, order, the product it is main for, a
		// visibility test, and an optional second product it is main for. Single products hide
		// once bought. Bundles use -1 as main id and stay visible while fewer than 2 of their
		// parts (3 for the eight-pack) are owned. For example, scenario1_2_3_4 with scenarios 1
		// and 3 owned counts 2, so it is hidden.
		var items = new List<ShopOrder>();
		items.Add(new ShopOrder("scenario1", 2, 1, 1, () => { return !ProductScenarioInformations.isProductPurchased(1); }));
		items.Add(new ShopOrder("scenario2", 3, 2, 2, () => { return !ProductScenarioInformations.isProductPurchased(2); }));
		items.Add(new ShopOrder("scenario3", 3, 3, 3, () => { return !ProductScenarioInformations.isProductPurchased(3); }));
		items.Add(new ShopOrder("scenario4", 3, 4, 4, () => { return !ProductScenarioInformations.isProductPurchased(4); }));
		items.Add(new ShopOrder("scenario6", 3, 6, 6, () => { return !ProductScenarioInformations.isProductPurchased(6); }, 19));
		items.Add(new ShopOrder("scenario7", 3, 7, 7, () => { return !ProductScenarioInformations.isProductPurchased(7); }, 20));
		items.Add(new ShopOrder("product8", 3, 8, 8, () => { return !ProductScenarioInformations.isProductPurchased(8); }, 21));
		items.Add(new ShopOrder("product9", 3, 9, 9, () => { return !ProductScenarioInformations.isProductPurchased(9); }, 22));
        items.Add(new ShopOrder("scenario1_2_3_4", 7, 10, -1, () => { return (ProductScenarioInformations.countPurchasedOf(new int[] { 1, 2, 3, 4 }) < 2); }));
        items.Add(new ShopOrder(ProductScenarioInformations.PRODUCT6_7_8_9, 8, 11, -1, () => { return (ProductScenarioInformations.countPurchasedOf(new int[] { 6, 7, 8, 9 }) < 2); }));
        items.Add(new ShopOrder("product1_2_3_4_6_7_8_9", 12, 12, -1, () => { return (ProductScenarioInformations.countPurchasedOf(new int[] { 1, 2, 3, 4, 6, 7, 8, 9 }) < 3); }));

        items.Add(new ShopOrder("product_fs", 6, 13, 5, () => { return !ProductScenarioInformations.isProductPurchased(5); }));

        // Shares product_fs's visibility test, so it disappears once product 5 is owned.
        items.Add(new ShopOrder("product_fs_all8", 20, 14, -1, () => { return !ProductScenarioInformations.isProductPurchased(5); }));

        items.Add(new ShopOrder("product_380", 3, 15, 10, () => { return !ProductScenarioInformations.isProductPurchased(10); }));
        items.Add(new ShopOrder("product_138", 3, 16, 11, () => { return !ProductScenarioInformations.isProductPurchased(11); }));
        items.Add(new ShopOrder("product_47", 3, 17, 12, () => { return !ProductScenarioInformations.isProductPurchased(12); }));
        items.Add(new ShopOrder("product_77", 3, 18, 13, () => { return !ProductScenarioInformations.isProductPurchased(13); }));

		bool show_heder = true;

		if (ProductID == -2) //popup no ads
		{
			// Sorts highest tier first, with order breaking ties. product_fs_all8 scores
			// 20*1000+14 = 20014 and leads; scenario1 scores 2001 and comes last. Order values
			// here stay below 1000, so tier always dominates.
			items = items.OrderByDescending(a => ((a.tire * 1000) + a.order)).ToList();
			foreach (var item in items)
			{
				if (item.showifdelegate())
				{
					addProduct(item.product);
				}
			}
		}
		else if (ProductID == -1) //HomeLanding
		{
			// These eleven scenario and bundle entries are shown first and then removed from
			// items, so the second pass lists only the rest under a header.
			var priorites = new string[] {
                "scenario1",
                "scenario2",
                "scenario3",
                "scenario4",
                "scenario6",
                "scenario7",
                "product8",
                "product9",
                "scenario1_2_3_4",
                ProductScenarioInformations.PRODUCT6_7_8_9,
                "product1_2_3_4_6_7_8_9"};

			var first_list = new List<ShopOrder>();
			foreach (string id in priorites){
                // Copies the loop variable so the lambda captures a per-iteration value.
                string tmp_id = id;
				first_list.Add(items.Where(a => a.product.Equals(tmp_id)).FirstOrDefault());
			}

            // With ProductID -1, Contains is false, so the score is tier*100 + order. The bundles
            // (tiers 7, 8 and 12) come before the tier-3 singles, and scenario1 (2*100+1 = 201)
            // comes last.
            first_list = first_list.OrderByDescending(a => a.OrderPointForProductId(-1)).ToList();

			foreach (var item in first_list)
			{
			    if (item.showifdelegate())
				{
				    addProduct(item.product);
				}

			    // Removed even when hidden, so no priority entry reappears in the second pass.
			    items.Remove(item);
			}

            // The header is added only before the first visible item, so an empty remainder
            // produces no header.
            show_heder = true;
            items = items.OrderByDescending(a => a.OrderPointForProductId(ProductID)).ToList();
			foreach (var item in items)
			{
				if (item.showifdelegate())
				{
					if (show_heder)
					{
						//Locazzazione
						addSpace(Localization.Get("shop_other_offer"),1);
					    show_heder = false;
					}

					addProduct(item.product);
				}
			}
		}
		else if (ProductID == 0) //From Menu or name error (default)
		{
			foreach (var item in items)
			{
				if (item.showifdelegate())
				{
					addProduct(item.product);
				}
			}
		}
		else
		{
			// The first entry whose main or also-main id equals ProductID is shown alone at the
			// top, without a header. For example, ProductID 19 selects scenario6 through its
			// also-main id.
			var mainForFS = items.Where(a => a.isMainForProductId == ProductID || a.isMainAlsoForProductId == ProductID).FirstOrDefault();
			if (mainForFS != null)
			{
				items.Remove(mainForFS);
				if (mainForFS.showifdelegate())
				{
					addProduct(mainForFS.product);
				}
			}

            show_heder = true;
		    // Keeps entries whose product appears in row ProductID of
		    // StoreItemsThatContainsProductId. Each scores 10000 + tier*100 + order; for example,
		    // scenario1_2_3_4 gives 10000+700+10 = 10710.
		    var fs_list = items.Where(a => (a.Contains(ProductID))).OrderByDescending(a => a.OrderPointForProductId(ProductID)).ToList();
			foreach (var item in fs_list)
			{
                // Removed whether shown or not, so the final pass never lists these entries again.
                items.Remove(item);
				if (item.showifdelegate())
				{
					if (show_heder)
					{
						// The header names the main product through its localized key, using
						// mainForFS found above.
						addSpace(string.Format(Localization.Get("shop_other_offer_product"), Localization.Get("it.cyvavan.extremelandings." + mainForFS.product)),0);
					    show_heder = false;
					}

					addProduct(item.product);
				}
			}

            show_heder = true;
            // No remaining entry contains ProductID, so the score reduces to tier*100 + order.
            items = items.OrderByDescending(a => a.OrderPointForProductId(ProductID)).ToList();
			foreach (var item in items)
			{
				if (item.showifdelegate())
				{
					if (show_heder)
					{
						//Locazzazione
						addSpace(Localization.Get("shop_other_offer"),1);
                        show_heder = false;
					}

					addProduct(item.product);
				}
			}
		}

            // Each purchased full ID is matched to a store item by FullProductID and added by its
            // short ID. One header is added, and only if at least one ID matches.
            show_heder = true;
		// Purchased
	    foreach (var item in Master.PurchasedItems)
	    {
	        var itemShort = Master.StoreItems.Where(a => a.FullProductID.Equals(item)).FirstOrDefault();
	        if (itemShort != null)
	        {
	            if (show_heder)
	            {
	                show_heder = false;

	                //Locazzazione
	                addSpace(Localization.Get("shop_purchased"), 2);
	            }

	            addProduct(itemShort.ShortID);
	        }
	    }

		// Ends the chain so moving down from the last row reaches BtnMore.
		last.selectOnDown = BtnMore.GetComponent<UIButtonKeysE>();

		gridShop.GetComponent<UIGridCustom>().Reposition();
		ScrollViewShop.ResetPosition();
	}
	
	/// <summary>
	/// Records the panel to show next, found by GameObject name, and starts the cross-fade. First
	/// throws if no panel has that name.
	/// </summary>
	public void Content()
	{
		nextPanel = Panels.First(a => a.name == "Content");
		CrossFade.CrossFade();
	}
	
	public void Store()
	{
		nextPanel = Panels.First(a => a.name == "Store");
		CrossFade.CrossFade();
	}

    public void More()
    {
        nextPanel = Panels.First(a => a.name == "Moregames");
        CrossFade.CrossFade();
    }

	/// <summary>
	/// Hides the current panel, activates nextPanel and rebuilds a list for it after 0.1 s.
	/// </summary>
	private void CrossFadeMiddle()
	{
		if (ActivePanel != null)
		{
			ActivePanel.SetActive(false);
		}
		ActivePanel = nextPanel;
		ActivePanel.SetActive(true);

		// Only "Store" rebuilds the shop; every other panel, "Content" included, rebuilds the
		// more-games grid.
		if (ActivePanel.name == "Store")
		{
				var DestroyList = new List<GameObject>(); 
				foreach (Transform t in gridShop.transform) 
				{
					DestroyList.Add(t.gameObject);
				}
				foreach(GameObject g in DestroyList)
					NGUITools.Destroy(g);
				
				Invoke("reposShop", 0.1f);

		}
		else
		{
				//Crea features lines
				var DestroyList = new List<GameObject>(); 
				foreach (Transform t in gridMoreGames.transform) 
				{
					DestroyList.Add(t.gameObject);
				}
				foreach(GameObject g in DestroyList)
					NGUITools.Destroy(g);
				
				Invoke("reposMoreGames", 0.1f);
		}
	}
	
	/// <summary>
	/// With ProductID -1, starts a level load instead of opening a menu. It reads the fast-land
	/// level saved under "fastland_selectedlevel" (default 0), makes it the current play box and
	/// fades in the loading screen. Otherwise it returns to SourceMenu, or to "Home" when that is
	/// empty.
	/// </summary>
	public void Back()
	{
        if (ProductID == -1) //HomeLanding
		{
			int selLevel = PlayerPrefs.GetInt("fastland_selectedlevel", 0);
			Master.currentPlayBox = PlayBox.GetFastLand(selLevel);
			Master.AutoStartNext = false;
			Master.SelectedSceneName = "level1";
			Master.ActiveMenu = "Home";
			MenuMaster.instance.Loading.SetActive(true);
			MenuMaster.instance.Loading.SendMessage("FadeIn");
		}
		else
		{
			if (string.IsNullOrEmpty(SourceMenu))
			{
				MenuMaster.instance.LoadView("Home");	
			}
			else
			{
				MenuMaster.instance.LoadView(SourceMenu);	
			}
		}
	}

    /// <summary>
    /// Downloads the games list for the current market, choosing the lite or full variant and
    /// lower-casing the market name. It writes the result to PlayerPrefs only when it differs from
    /// the cached copy. On error or timeout the cache is left untouched.
    /// </summary>
    IEnumerator checkMoreGames()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            string credits_url = string.Empty;

            string moregames = PlayerPrefs.GetString("moregames", string.Empty);

            if (Master.LiteVersion)
            {
                credits_url = string.Format("https://extremelandings.services.example/el/more_{0}.txt", Master.Market.ToString().ToLower());
            }
            else
            {
                credits_url = string.Format("https://extremelandings.services.example/el/more_pro_{0}.txt", Master.Market.ToString().ToLower());
            }

            WWW w = new WWW(credits_url);

            float duration = 0.0f;
            // Polls once per frame and adds up Time.deltaTime; it stops on completion, on error,
            // or after 30 s.
            while (!w.isDone && duration < 30.0f && w.error == null)
            {
                duration += Time.deltaTime;
                yield return 0;
            }

            // The duration check treats a timed-out request as failed even when error is still
            // null.
            if (w.error == null && duration < 30.0f)
            {

                if (w.text != moregames)
                {
                    PlayerPrefs.SetString("moregames", w.text);
                    Debug.LogFormat ("moregames: {0}", w.text);
                }
            }
            else
            {
                Debug.Log(w.error);
            }
        }
        else
        {
            Debug.Log("NetworkReachability.NotReachable");
        }
    }

    /// <summary>
    /// Fills gridMoreGames. With no cached list it adds a fixed set of games whose links depend on
    /// Master.Market; otherwise each cached line becomes one item. CreateGameItem skips apps
    /// already installed, and the chain ends at BtnBack.
    /// </summary>
    private void reposMoreGames()
	{
        Debug.Log("reposMoreGames");

		RAnalytics.DesignEvents("MAINMORE", "View");

		// Seeds the focus chain at the more-games tab button.
		last = BtnMore.GetComponent<UIButtonKeysE>();
		
		string url = "http://www.studio.example";
        var moregames = PlayerPrefs.GetString("moregames", string.Empty);

        // !!! Keep urls synchronized with CyvavanApps.BundleIds
        Debug.LogFormat("string.IsNullOrEmpty(moregames) = {0}", string.IsNullOrEmpty(moregames));
        if (string.IsNullOrEmpty(moregames))
        {
			// Each built-in game picks its link per market; markets without a case get the website
			// default.
			switch (Master.Market)
			{
			    case eMarket.APPLE:
			        url = "https://itunes.apple.com/app/id1095625957";
			        break;
                case eMarket.GOOGLE:
			        url = "https://play.google.com/store/apps/details?id=it.cyvavan.blues";
			        break;
			    default:
			        url = "http://www.studio-it.example/blueangels/";
			        break;
			}
			CreateGameItem ("ba_128", "Blue Angels - Aerobatic SIM", "Become part of the BLUE ANGELS TEAM: try the aerobatic simulator licensed by the U.S. Navy!", url);
			
			switch (Master.Market)
			{
			    case eMarket.APPLE:
			        url = "https://itunes.apple.com/app/marina-militare-italian-navy/id1112608887";
			        break;
                case eMarket.GOOGLE:
			        url = "https://play.google.com/store/apps/details?id=it.cyvavan.marinamilitare";
			        break;
			    default:
			        url = "http://www.studio.example/marinamilitare/";
			        break;
			}
			CreateGameItem ("mm_128", "ITALIAN NAVY SIM", "Interact in real scenarios with real aircraft, helicopters and ships of the Italian Navy.", url);
			
			switch (Master.Market)
			{
			    case eMarket.MAC:
			        url = "https://itunes.apple.com/app/id958958797";
                    break;
                case eMarket.APPLE:
			        url = "https://itunes.apple.com/app/id930022736";
			        break;
			    case eMarket.GOOGLE:
			        url = "https://play.google.com/store/apps/details?id=it.cyvavan.helicopter";
			        break;
			    case eMarket.AMAZON:
			        url = "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.helicopter";
			        break;
			    default:
			        url = "http://www.studio-it.example/games#HS_PRO";
			        break;
			}
			CreateGameItem ("hs_128", "Helicopter Sim - Hellfire Squadron", "Join HELLFIRE SQUADRON and launch the attack on the most modern deadly threats.", url);
			
			switch (Master.Market)
			{
			    case eMarket.MAC:
			        url = "https://itunes.apple.com/app/id893080397";
                    break;
                case eMarket.APPLE:
			        url = "https://itunes.apple.com/app/id890389212";
			        break;
			    case eMarket.GOOGLE:
			        url = "https://play.google.com/store/apps/details?id=it.cyvavan.f18carrierlandingii";
			        break;
			    case eMarket.AMAZON:
			        url = "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.f18carrierlandingii";
			        break;
			    default:
			        url = "http://www.studio-it.example/games#F18_II_PRO";
			        break;
			}
			CreateGameItem ("f18ii_128", "Carrier Landing II", "The most advanced aircraft carrier landing system ever created.", url);
			
			switch (Master.Market)
			{
			    case eMarket.MAC:
			        url = "https://itunes.apple.com/us/app/airfighters-cyvavan/id792650358";
                    break;
                case eMarket.APPLE:
			        url = "https://itunes.apple.com/us/app/airfighters-cyvavan/id792650358";
			        break;
			    case eMarket.GOOGLE:
			        url = "https://play.google.com/store/apps/details?id=it.cyvavan.airfighters";
			        break;
			    case eMarket.AMAZON:
			        url = "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.airfighterspro";
			        break;
			    default:
			        url = "http://www.studio-it.example/games#AF_PRO";
			        break;
			}
			CreateGameItem ("af_128", "AIRFIGHTERS", "The most advanced fighter plane flight simulator.", url);
			
			switch (Master.Market)
			{
			    case eMarket.MAC:
			        url = "http://itunes.apple.com/app/historical-landings/id638728858";
                    break;
                case eMarket.APPLE:
			        url = "http://itunes.apple.com/app/historical-landings/id638728858";
			        break;
			    case eMarket.GOOGLE:
			        url = "https://play.google.com/store/apps/details?id=it.cyvavan.historicallandings";
			        break;
			    case eMarket.AMAZON:
			        url = "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.historicallandings";
			        break;
			    default:
			        url = "http://www.studio-it.example/games#HL";
			        break;
			}
			CreateGameItem ("hl_128", "HISTORICAL LANDINGS", "Immerse yourself in the WWII historical scenarios.", url);
			
			switch (Master.Market)
			{
			    case eMarket.MAC:
			        url = "http://itunes.apple.com/app/hms-destroyer-lite/id512723564";
			        break;
                case eMarket.APPLE:
			        url = "http://itunes.apple.com/app/hms-destroyer-lite/id512723564";
			        break;
			    case eMarket.GOOGLE:
			        url = "https://play.google.com/store/apps/details?id=it.cyvavan.hmsdestroyerlite";
			        break;
			    case eMarket.AMAZON:
			        url = "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.hmsdestroyerlite";
			        break;
			    default:
			        url = "http://www.studio-it.example/games#BSD";
			        break;
			}
			CreateGameItem ("hms_128", "Battleship Destroyer", "Gyroscopic 3D naval warfare simulator.", url);
 		}
		else
		{
			// Each non-empty line must hold icon;title;description;url. RemoveEmptyEntries drops
			// empty fields, so a line with an empty field has fewer parts and is skipped if fewer
			// than four remain. Fields beyond the fourth are ignored.
			string[] values = moregames.Split(new char[]{ '\n' }, StringSplitOptions.RemoveEmptyEntries);
			foreach (string val in values)
			{
				string[] value = val.Split(new char[]{ ';' }, StringSplitOptions.RemoveEmptyEntries);
                if (value.Length < 4)
                {
                    continue;
                }
                Debug.LogFormat("{0}\t\t{1}\t\t{2}\t\t{3}", value[0], value[1], value[2], value[3]);
                CreateGameItem (value[0], value[1], value[2], value[3]);
			}
		}
		
		// Links the last item and the back button in both directions.
		BtnBack.GetComponent<UIButtonKeysE>().selectOnUp = last;
		last.selectOnDown = BtnBack.GetComponent<UIButtonKeysE>();

		gridMoreGames.GetComponent<UIGrid>().Reposition();
		ScrollViewMoreGames.ResetPosition();
	}

	/// <summary>
	/// Only a store-details link with that exact prefix reduces to a package name; any other URL is
	/// passed whole to the installed check. A row is added only when that check returns false, and
	/// its first button (inactive ones included) joins the focus chain.
	/// </summary>
	private void CreateGameItem(string iconName, string title, string description, string url)
	{
	    string packageName = url.Replace("https://play.google.com/store/apps/details?id=", string.Empty);

        if (!IsCyvavanAppInstalled(packageName))
        {
            GameObject obj = NGUITools.AddChild(gridMoreGames.gameObject, (GameObject) Resources.Load("Menu/MoreItem"));
            MoreBox box = obj.GetComponent<MoreBox>();
            box.LoadItem(iconName, title, description, url);

            obj.GetComponentsInChildren<UIButtonKeysE>(true)[0].selectOnUp = last;
            last.selectOnDown = obj.GetComponentsInChildren<UIButtonKeysE>(true)[0];
            last = obj.GetComponentsInChildren<UIButtonKeysE>(true)[0];
        }
	}
    
    /// <summary>
    /// Finds the group in CyvavanApps.BundleIds that contains bundleId and returns true if any ID
    /// in that group is installed, so any other ID in the same group also counts. If no group holds
    /// it, logs a warning and checks the ID directly. Both searches stop at the first hit.
    /// </summary>
    bool IsCyvavanAppInstalled(string bundleId)
    {
        string[] knownBundleIds = null;

        bool bundleIdFound = false;
        for (int j = 0; !bundleIdFound && j < CyvavanApps.BundleIds.Length; j++)
        {
            for (int i = 0; !bundleIdFound && i < CyvavanApps.BundleIds[j].Length; i++)
            {
                if (bundleId == CyvavanApps.BundleIds[j][i])
                {
                    knownBundleIds = CyvavanApps.BundleIds[j];
                    bundleIdFound = true;
                }
            }
        }

        bool installed = false;
        if (bundleIdFound)
        {
            for (int i = 0; !installed && i < knownBundleIds.Length; i++)
            {
                installed |= DeadMosquito.AndroidGoodies.AndroidUtils.IsPackageInstalled(knownBundleIds[i]);

                if (installed)
                {
                    Debug.LogFormat("{0} already installed", knownBundleIds[i]);
                }
            }
        }
        else
        {
            Debug.LogWarningFormat ("bundleId \"{0}\" not contained in cyvavanAppBundleIds. Fix the bundleId or add it to the array cyvavanAppBundleIds!", bundleId);
            installed = DeadMosquito.AndroidGoodies.AndroidUtils.IsPackageInstalled(bundleId);
        }

        return installed;
    }

	/// <summary>
	/// Starts the store restore coroutine and leaves the view at once through Back, without waiting
	/// for the coroutine.
	/// </summary>
	public void Restore()
	{
        StartCoroutine(StoreManager.instance.Restore());
        Back();
	}

    /// <summary>
    /// One catalogue entry for reposShop. It holds the product key, tier and order used for
    /// sorting, the product ids it is shown first for, and a delegate that decides visibility when
    /// the list is built.
    /// </summary>
    public class ShopOrder
    {
        public int isMainForProductId;
        public delegate bool showif();

        public string product;
        public int tire;
        public int order;
        /// <summary>
        /// Default -1. The layout that checks these ids runs only when ProductID is not -1, so the
        /// default never matches there.
        /// </summary>
        public int isMainAlsoForProductId = -1;

        public showif showifdelegate;

        public ShopOrder(string _prd, int t, int o, int mp, showif si, int mpo = -1)
        {
            product = _prd;
            tire = t;
            order = o;
            isMainForProductId = mp;
            showifdelegate = si;
            isMainAlsoForProductId = mpo;
        }

        /// <summary>
        /// The score is tier*100 + order, plus 10000 when the entry contains
        /// MenuViewShopAndMore.ProductID. For example, tier 3 and order 15 with no match gives 315.
        /// </summary>
        public int OrderPointForProductId(int productID)
        {
            int points = 0;

            if (this.Contains(MenuViewShopAndMore.ProductID))
                points += 10000;

            points += (tire * 100);
            points += order;

            return points;
        }

        /// <summary>
        /// Non-positive ids never match. Otherwise it checks whether row productID of the table
        /// lists this product, so the id must be below the table length.
        /// </summary>
        public bool Contains(int productID)
        {
            if (productID <= 0)
                return false;

            return ProductScenarioInformations.StoreItemsThatContainsProductId[productID].Contains(product);
        }
    }
}

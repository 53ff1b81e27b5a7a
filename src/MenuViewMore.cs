/*
 * Lists promoted items in a scrolling grid. InitView shows only the first panel, rebuilds the grid
 * and starts a coroutine that downloads an item list, caches it in PlayerPrefs under moregames and
 * rebuilds the grid when the text changes. Each rebuild destroys the grid's children and schedules
 * repos1 shortly after. repos1 builds MoreItem entries from the cached list, or from a built-in
 * set when nothing is cached, chains their keyboard navigation from the More button down to Back,
 * and repositions the grid. Panel switches go through CrossFade, with CrossFadeMiddle swapping the
 * active panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


public class MenuViewMore : MenuView {

    /// <summary>
    /// Static so callers can set it before this view opens. Back returns to SourceMenu, or to Home
    /// when it is null or empty.
    /// </summary>
    public static string SourceMenu = string.Empty;
    public static int ProductID = 0;

	public List<GameObject> Panels;
	public MenuCrossFade CrossFade;
	
	/// <summary>
	/// Panel currently shown. nextPanel holds the one chosen by More until CrossFadeMiddle swaps
	/// them.
	/// </summary>
	protected GameObject ActivePanel;
	private GameObject nextPanel;
    public UIScrollView ScrollView;
    public GameObject BtnStore;
    public GameObject BtnMore;
    public GameObject BtnBack;

    public UIScrollView ScrollView1;
    /// <summary>
    /// Grid whose children are the item entries; it is emptied and refilled on every rebuild.
    /// </summary>
    public GameObject grid1;

    public override void InitView()
	{
		base.InitView();
		
		// Panels needs at least one entry, since the first one becomes the default panel.
		foreach (GameObject p in Panels) p.SetActive(false);
		ActivePanel = Panels[0];
		ActivePanel.SetActive(true);
        

        // The grid is built from whatever list is already cached, so entries appear while the
        // download is still running.
        reloadMoreGames();

        StartCoroutine(checkMoreGames());
	}

    public void More()
    {
        // First throws if no panel is named Moregames.
        nextPanel = Panels.First(a => a.name == "Moregames");
        CrossFade.CrossFade();
    }
	
    void CrossFadeMiddle()
    {
        // After the swap the grid is rebuilt, so the newly shown panel gets freshly built entries.
        if (ActivePanel != null) ActivePanel.SetActive(false);
        ActivePanel = nextPanel;
        ActivePanel.SetActive(true);
        reloadMoreGames();
    }

    void reloadMoreGames() {
        var childs = new List<GameObject>();
        // Children are collected first and destroyed afterwards, so the grid's transform isn't
        // changed while it is being enumerated.
        foreach (Transform c in grid1.transform) childs.Add(c.gameObject);
        foreach (var c in childs) NGUITools.Destroy(c);
        // Cancelling first means several rebuilds in quick succession still run repos1 once. The
        // 0.1 s delay lets the destroyed children go before new ones are added.
        CancelInvoke("repos1");
        Invoke("repos1", 0.1f);
        
    }

    public void Back()
    {
        // An empty SourceMenu is the default case and leads to Home.
        if (string.IsNullOrEmpty(SourceMenu))
            MenuMaster.instance.LoadView("Home");
        else
            MenuMaster.instance.LoadView(SourceMenu);
    }

    IEnumerator checkMoreGames()
    {
        // Offline devices skip the download and keep the cached or built-in list.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            string credits_url = string.Empty;
            string moregames = PlayerPrefs.GetString("moregames", string.Empty);

            // The list file name depends on Master.LiteVersion and the lowercased market name.
            if (Master.LiteVersion)
                credits_url = string.Format("http://services.studio.example/el/more_{0}.txt", Master.Market.ToString().ToLower());
            else
                credits_url = string.Format("http://services.studio.example/el/more_pro_{0}.txt", Master.Market.ToString().ToLower());

            WWW w = new WWW(credits_url);
            float duration = 0f;

            // Polls once per frame, accumulating scaled frame time, and stops when the request
            // finishes, reports an error or has waited 10 seconds.
            while (!w.isDone && duration < 10 && w.error == null)
            {
                duration += Time.deltaTime;
                yield return 0;
            }
            // Only an error-free result within the 10 second limit is used. The cache and grid
            // change only when the text differs from the stored copy, so an unchanged list causes
            // no rebuild.
            if (w.error == null && duration < 10)
            {
                if (!w.text.Equals(moregames))
                {
                    PlayerPrefs.SetString("moregames", w.text);
                    moregames = w.text;
                    reloadMoreGames();
                }
            }
            else { Debug.Log(w.error + "(" + credits_url + ")"); }
        }
    }

    /// <summary>
    /// Builds the grid entries. uiKey walks down a navigation chain: each new item's up link points
    /// at the previous key, and the previous key's down link points at the new item. The chain
    /// starts at the More button and is closed at the Back button.
    /// </summary>
    void repos1()
    {

        var uiKey = BtnMore.GetComponent<UIButtonKeysE>();
        GameObject Item;
        string url = "http://www.studio.example" ;
        var moreitems = PlayerPrefs.GetString("moregames", string.Empty);
        // With nothing cached, a fixed set of seven entries is built. Each picks a store link by
        // Master.Market and falls back to a web link for other markets.
        if (string.IsNullOrEmpty(moreitems))
        {
            switch (Master.Market) {
                case eMarket.APPLE: url = "https://itunes.apple.com/app/id1095625957"; break;
                case eMarket.GOOGLE: url = "https://play.google.com/store/apps/details?id=it.cyvavan.blues"; break;
                default: url = "http://www.studio-it.example/blueangels/";break;
                

            }
            // Each entry is the Menu/MoreItem prefab added under the grid. The first UIButtonKeysE
            // found in it, inactive children included, is the key wired into the chain.
            Item = NGUITools.AddChild(grid1.gameObject, (GameObject)Resources.Load("Menu/MoreItem"));
            Item.GetComponent<MoreBox>().LoadItem("ba_128", "Blue Angels - Aerobatic SIM", "Become part of the BLUE ANGELS TEAM; try the aerobatic simulator licensed by the U.S. Navy!", url);
            Item.GetComponentsInChildren<UIButtonKeysE>(true)[0].selectOnUp = uiKey;
            uiKey.selectOnDown = Item.GetComponentsInChildren<UIButtonKeysE>(true)[0];
            uiKey = Item.GetComponentsInChildren<UIButtonKeysE>(true)[0];

            switch (Master.Market)
            {
                case eMarket.APPLE: url = "https://itunes.apple.com/app/marina-militare-italian-navy/id1112608887"; break;
                case eMarket.GOOGLE: url = "https://play.google.com/store/apps/details?id=it.cyvavan.marinamilitare"; break;
                default: url = "http://www.studio.example/marinamilitare/"; break;
            }
            Item = NGUITools.AddChild(grid1.gameObject, (GameObject)Resources.Load("Menu/MoreItem"));
            Item.GetComponent<MoreBox>().LoadItem("mm_128",
                "ITALIAN NAVY SIM",
                "Interact in real scenarios with real aircraft, helicopters and ships of the Italian Navy.",
                url);
            Item.GetComponentsInChildren<UIButtonKeysE>(true)[0].selectOnUp = uiKey;
            uiKey.selectOnDown = Item.GetComponentsInChildren<UIButtonKeysE>(true)[0];
            uiKey = Item.GetComponentsInChildren<UIButtonKeysE>(true)[0];

            switch (Master.Market)
            {
                case eMarket.MAC: url = "https://itunes.apple.com/app/id958958797"; break;
                case eMarket.APPLE: url = "https://itunes.apple.com/app/id930022736"; break;
                case eMarket.GOOGLE: url = "https://play.google.com/store/apps/details?id=it.cyvavan.helicopter"; break;
                case eMarket.AMAZON: url = "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.helicopter"; break;
                default: url = "http://www.studio-it.example/games#HS_PRO"; break;

            }
            Item = NGUITools.AddChild(grid1.gameObject, (GameObject)Resources.Load("Menu/MoreItem"));
            Item.GetComponent<MoreBox>().LoadItem("hs_128", "Helicopter Sim - Hellfire Squadron", "Join HELLFIRE SQUADRON and launch the attack on the most modern deadly threats.", url);
            Item.GetComponentsInChildren<UIButtonKeysE>(true)[0].selectOnUp = uiKey;
            uiKey.selectOnDown = Item.GetComponentsInChildren<UIButtonKeysE>(true)[0];
            uiKey = Item.GetComponentsInChildren<UIButtonKeysE>(true)[0];

            switch (Master.Market)
            {
                case eMarket.MAC: url = "https://itunes.apple.com/app/id892705552"; break;
                case eMarket.APPLE: url = "https://itunes.apple.com/app/id890388924"; break;
                case eMarket.GOOGLE: url = "https://play.google.com/store/apps/details?id=it.cyvavan.f18carrierlandingiipro"; break;
                case eMarket.AMAZON: url = "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.f18carrierlandingiipro"; break;
                default: url = "http://www.studio-it.example/games#F18_II_PRO"; break;

            }
            Item = NGUITools.AddChild(grid1.gameObject, (GameObject)Resources.Load("Menu/MoreItem"));
            Item.GetComponent<MoreBox>().LoadItem("f18ii_128", "Carrier Landing PRO", "The most advanced aircraft carrier landing system ever created.", url);
            Item.GetComponentsInChildren<UIButtonKeysE>(true)[0].selectOnUp = uiKey;
            uiKey.selectOnDown = Item.GetComponentsInChildren<UIButtonKeysE>(true)[0];
            uiKey = Item.GetComponentsInChildren<UIButtonKeysE>(true)[0];

            switch (Master.Market)
            {
                case eMarket.MAC: url = "https://itunes.apple.com/app/airfighters-pro-cyvavan/id802954446"; break;
                case eMarket.APPLE: url = "https://itunes.apple.com/app/airfighters-pro-cyvavan/id802954446"; break;
                case eMarket.GOOGLE: url = "https://play.google.com/store/apps/details?id=it.cyvavan.airfighterspro"; break;
                case eMarket.AMAZON: url = "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.airfighterspro"; break;
                default: url = "http://www.studio-it.example/games#AF_PRO"; break;

            }
            Item = NGUITools.AddChild(grid1.gameObject, (GameObject)Resources.Load("Menu/MoreItem"));
            Item.GetComponent<MoreBox>().LoadItem("af_128", "AIRFIGHTERS PRO", "The most advanced fighter plane flight simulator.", url);
            Item.GetComponentsInChildren<UIButtonKeysE>(true)[0].selectOnUp = uiKey;
            uiKey.selectOnDown = Item.GetComponentsInChildren<UIButtonKeysE>(true)[0];
            uiKey = Item.GetComponentsInChildren<UIButtonKeysE>(true)[0];

            switch (Master.Market)
            {
                case eMarket.MAC: url = "http://itunes.apple.com/app/historical-landings/id638728858"; break;
                case eMarket.APPLE: url = "http://itunes.apple.com/app/historical-landings/id638728858"; break;
                case eMarket.GOOGLE: url = "https://play.google.com/store/apps/details?id=it.cyvavan.historicallandings"; break;
                case eMarket.AMAZON: url = "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.historicallandings"; break;
                default: url = "http://www.studio-it.example/games#HL"; break;

            }
            Item = NGUITools.AddChild(grid1.gameObject, (GameObject)Resources.Load("Menu/MoreItem"));
            Item.GetComponent<MoreBox>().LoadItem("hl_128", "HISTORICAL LANDINGS", "Immerse yourself in the flight historical atmospher.", url);
            Item.GetComponentsInChildren<UIButtonKeysE>(true)[0].selectOnUp = uiKey;
            uiKey.selectOnDown = Item.GetComponentsInChildren<UIButtonKeysE>(true)[0];
            uiKey = Item.GetComponentsInChildren<UIButtonKeysE>(true)[0];

            switch (Master.Market)
            {
                case eMarket.MAC: url = "http://itunes.apple.com/app/hms-destroyer-lite/id490622263"; break;
                case eMarket.APPLE: url = "http://itunes.apple.com/app/hms-destroyer-lite/id490622263"; break;
                case eMarket.GOOGLE: url = "https://play.google.com/store/apps/details?id=it.cyvavan.hmsdestroyer"; break;
                case eMarket.AMAZON: url = "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.hmsdestroyer"; break;
                default: url = "http://www.studio-it.example/games#BSD"; break;

            }
            Item = NGUITools.AddChild(grid1.gameObject, (GameObject)Resources.Load("Menu/MoreItem"));
            Item.GetComponent<MoreBox>().LoadItem("hms_128", "Battleship Destroyer PRO", "Gyroscopic 3D naval warfare simulator. ", url);
            Item.GetComponentsInChildren<UIButtonKeysE>(true)[0].selectOnUp = uiKey;
            uiKey.selectOnDown = Item.GetComponentsInChildren<UIButtonKeysE>(true)[0];
            uiKey = Item.GetComponentsInChildren<UIButtonKeysE>(true)[0];
        }
        else
        {
            // Cached format is one entry per line with semicolon-separated fields: image key,
            // title, description, link. For example, a line with fields a, b, c and d gives one
            // entry. Lines with fewer than four fields, such as an empty trailing line, are
            // skipped, and fields after the fourth are ignored.
            var items = moreitems.Split(new char[] { '\n' });
            foreach (string i in items)
            {
                var item = i.Split(new char[] { ';' });
                if (item.Length < 4) continue;
                Item = NGUITools.AddChild(grid1.gameObject, (GameObject)Resources.Load("Menu/MoreItem"));
                Item.GetComponent<MoreBox>().LoadItem(item[0], item[1], item[2], item[3]);
                Item.GetComponentsInChildren<UIButtonKeysE>(true)[0].selectOnUp = uiKey;
                uiKey.selectOnDown = Item.GetComponentsInChildren<UIButtonKeysE>(true)[0];
                uiKey = Item.GetComponentsInChildren<UIButtonKeysE>(true)[0];

            }
            // In the cached branch, the MAC market gets one extra fixed entry appended after the
            // downloaded ones.
            if (Master.Market == eMarket.MAC)
            {
                url = "http://www.studio.example";

                Item = NGUITools.AddChild(grid1.gameObject, (GameObject)Resources.Load("Menu/MoreItem"));
                Item.GetComponent<MoreBox>().LoadItem("f18ii_128", "Carrier Landing MAC OSX", "The most advanced flight system ever.\nFor Mac OSX with mobile remote support.", url);
                Item.GetComponentsInChildren<UIButtonKeysE>(true)[0].selectOnUp = uiKey;
                uiKey.selectOnDown = Item.GetComponentsInChildren<UIButtonKeysE>(true)[0];
                uiKey = Item.GetComponentsInChildren<UIButtonKeysE>(true)[0];
            }
        }

        // Closes the chain: the last entry, or the More button itself when no entry was added,
        // links down to Back, and Back links up to it.
        uiKey.selectOnDown = BtnBack.GetComponent<UIButtonKeysE>();
        BtnBack.GetComponent<UIButtonKeysE>().selectOnUp = uiKey;
        // Repositioning and resetting the scroll view come last, so the layout includes every new
        // entry.
        grid1.GetComponent<UIGrid>().Reposition();
        ScrollView1.ResetPosition();
    }
}

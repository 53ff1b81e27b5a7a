/*
 * Tests the shop, the in-flight purchase prompt and the other-games list by calling the menu
 * views' button handlers directly. Between calls, FrameLoop runs time forward. Each test then
 * checks the grid rows, the analytics design events and PlayerPrefs. ShopRows turns the shop grid
 * into comparable strings, and InFlightMenus builds the level scene's two menus under a
 * MenuMaster. In these tests the store cannot make payments, so buying or restoring must never
 * change the purchased list.
 */
using System.Collections.Generic;
using System.Linq;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

public class ShopTests : ServicesTest
{
    /// <summary>The shop's rows: product ids, and section titles in brackets.</summary>
    static string[] ShopRows()
    {
        // A row is either a StoreBox, which gives its product id, or a StoreSpace, which gives its
        // section title in brackets. A row with neither component would throw on LblTitle, so the
        // expected arrays assume the grid holds only these two kinds.
        return Rows(MenuViewShopAndMore.instance.gridShop).Select(r => r.GetComponent<StoreBox>() != null
            ? r.GetComponent<StoreBox>().ID : "[" + r.GetComponent<StoreSpace>().LblTitle.text + "]").ToArray();
    }

    /// <summary>The level scene's menus as the flight has them: the in-flight overlay and the purchase prompt.</summary>
    static MenuViewPushInApp InFlightMenus()
    {
        MenuView inGame = FrameLoop.CreateSceneObject("InGame", false, typeof(MenuViewInGame), typeof(UIPanel)).GetComponent<MenuViewInGame>();
        MenuViewPushInApp push = FrameLoop.CreateSceneObject("PushInApp", false, typeof(MenuViewPushInApp), typeof(UIPanel)).GetComponent<MenuViewPushInApp>();
        push.LoadingText.SetActive(false);
        MenuMaster master = FrameLoop.CreateSceneObject("MenuMaster", typeof(MenuMaster)).GetComponent<MenuMaster>();
        // Both views are registered and InGame is loaded at once, so the overlay is active at the
        // start. The tests can then tell that the prompt appeared when ActiveMenuView becomes
        // push.
        master.Views = new[] { inGame, push };
        master.LoadViewImmediate("InGame");
        return push;
    }

    [Fact]
    public void ShopListsTheProductsWithTheirStateAndAPurchaseOrRestoreGrantsNothing()
    {
        // One product is already owned. The shop must therefore list it after the
        // "[shop_purchased]" section, and must not list it among the products above that section.
        Master.PurchasedItems = new List<string> { Master.PRODUCT_BASE_STRING + "product_47" };
        MenuMaster menu = OpenMenu();

        ((MenuViewHome)menu.GetView("Home")).Shop();
        // Two seconds lets the view transition finish before Store is called on the new view.
        FrameLoop.RunSeconds(2f);
        MenuViewShopAndMore.instance.Store();
        FrameLoop.RunSeconds(2f);

        Assert.Equal(new[] { "scenario1", "scenario2", "scenario3", "scenario4", "scenario6", "scenario7", "product8", "product9",
            "scenario1_2_3_4", "product6_7_8_9", "product1_2_3_4_6_7_8_9", "product_fs", "product_fs_all8", "product_380", "product_138",
            "product_77", "[shop_purchased]", "product_47" }, ShopRows());
        List<GameObject> rows = Rows(MenuViewShopAndMore.instance.gridShop);
        Assert.Equal("StoreItem(Clone)", rows[0].name);
        // When no store price is known, the row shows "-" as its price and the full product string
        // as its title.
        Assert.Equal("-", rows[0].GetComponent<StoreBox>().LblPrice.text);
        Assert.Equal(Master.PRODUCT_BASE_STRING + "scenario1", rows[0].GetComponent<StoreBox>().LblTitle.text);
        Assert.Equal("StoreItemPurchased(Clone)", rows.Last().name);

        // With payments unavailable, both the buy and the restore must leave the purchased list,
        // PlayerPrefs and the active view as they were.
        rows[0].GetComponent<StoreBox>().BuyClick();
        MenuViewShopAndMore.instance.Restore();
        FrameLoop.RunSeconds(2f);

        // Only SHOP events are compared, in order: the view, then the choice by row, then the
        // choice by id.
        Assert.Equal(new[] { "SHOP:View:Home", "SHOP:Choose:scenario1:Home", "SHOP:ChooseFromID:Home:scenario1" },
            GameAnalytics.DesignEvents.Where(e => e.StartsWith("SHOP")));
        Assert.False(StoreManager.instance.CanMakePayments);
        Assert.Equal(new[] { Master.PRODUCT_BASE_STRING + "product_47" }, Master.PurchasedItems);
        Assert.False(PlayerPrefs.HasKey("PurchasedItems"));
        Assert.Equal("Home", menu.ActiveMenuView.name);
    }

    [Fact]
    public void InFlightPurchasePromptFreezesTheGameAndShowsAtMostThreeTimes()
    {
        Master.hasAssetBundle = Master.Ads = true;
        MenuViewPushInApp push = InFlightMenus();
        GameObject levelObject = new GameObject("Level");
        levelObject.SetActive(false);
        Level level = levelObject.AddComponent<Level>();
        FrameLoop.Step();

        var shown = new List<string>();
        // Expected trace: the first LXGB is shown (1), the repeated LXGB is not, EGBB is shown
        // (2), KJFK is not, LXGB is shown again (3, with the nomore label), and the last EGBB is
        // not, because three showings have been reached.
        foreach (string airport in new[] { "LXGB", "LXGB", "EGBB", "KJFK", "LXGB", "EGBB" })
        {
            level.ShowInAppPush(airport);
            // When the prompt did not become active, that airport is only counted as not shown.
            if (MenuMaster.instance.ActiveMenuView != push)
                continue;
            shown.Add(airport + ":" + push.NoMoreLabel.text);
            float time = Time.time;
            FrameLoop.RunFrames(5);
            // Time.time staying the same over five frames shows that the game is frozen while the
            // prompt is up.
            Assert.Equal(time, Time.time);
            push.NoThanks();
            // NoThanks must set timeScale back to 1 and return to the overlay before the next
            // request.
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal("InGame", MenuMaster.instance.ActiveMenuView.name);
        }

        Assert.Equal(new[] { "LXGB:push_inapp_notnow", "EGBB:push_inapp_notnow", "LXGB:push_inapp_nomore" }, shown);
        Assert.Equal(3, MenuViewPushInApp.ShowCount);
    }

    [Fact]
    public void APurchaseFromTheFlightOpensTheShopWithTheProductThenTheOffersHoldingIt()
    {
        Master.hasAssetBundle = Master.Ads = true;
        // With nothing owned, the shop has no purchased section and the offer sections come
        // straight after the chosen product.
        Master.PurchasedItems = new List<string>();
        // Scenes must be registered before the purchase path can load the "menu" level.
        Scenes.Register();
        MenuViewPushInApp push = InFlightMenus();
        // The prompt is activated directly, without going through Level.ShowInAppPush.
        MenuMaster.instance.LoadViewImmediate("PushInApp");

        push.Purchase();
        FrameLoop.RunSeconds(2f);
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.Equal("ShopAndMore", MenuMaster.instance.ActiveMenuView.name);
        Assert.Equal(1f, Time.timeScale);
        MenuViewShopAndMore.instance.Store();
        FrameLoop.RunSeconds(2f);

        // The product chosen in flight comes first, then an offer section, then the bundles
        // holding it. Only the first nine rows are compared.
        Assert.Equal(new[] { "scenario1", "[shop_other_offer_product]", "product_fs_all8", "product1_2_3_4_6_7_8_9", "scenario1_2_3_4",
            "[shop_other_offer]", "product6_7_8_9", "product_fs", "product_77" }, ShopRows().Take(9));
        Assert.Contains("SHOP:View:scenario1", GameAnalytics.DesignEvents);
    }

    [Fact]
    public void OtherGamesAreFetchedCachedAndOpenedAndShownFromTheCacheOffline()
    {
        // Each line has four semicolon-separated fields, with the title second and the link
        // fourth. "broken;line" has only two fields and is dropped, which leaves two rows.
        const string list = "http://cdn.example/icons/a.png;Game A;First;https://play.google.com/store/apps/details?id=com.example.a\n" +
            "broken;line\nb_128;Game B;Second;http://b.example\n";
        MenuMaster menu = OpenMenu();
        MenuViewMore more = (MenuViewMore)menu.GetView("More");
        // Disposing the server ends the fetches, so the second visit can only use what was cached.
        using (ContentServer server = new ContentServer())
        {
            server.Put("/el/more_pro_google.txt", list);
            server.Put("/icons/a.png", Png(4, 4));

            ((MenuViewHome)menu.GetView("Home")).Moregames();
            Assert.True(RunUntilFetched(() => PlayerPrefs.GetString("moregames") == list));
            // Waits for both rows and also for the first icon to load from the server.
            Assert.True(RunUntilFetched(() => Rows(more.grid1).Count == 2 && Rows(more.grid1)[0].GetComponent<MoreBox>().TexIcon.mainTexture != null));
        }
        MoreBox first = Rows(more.grid1)[0].GetComponent<MoreBox>();
        Assert.Equal("Game A", first.LblTitle.text);
        first.ItemClick();
        Assert.Equal("https://play.google.com/store/apps/details?id=com.example.a", FrameLoop.OpenedURLs.Single());
        Assert.Contains("MAINMORE:Choose:Game A", GameAnalytics.DesignEvents);

        // On the second visit the fetch fails, yet the cached list still gives both rows and the
        // cache is not overwritten.
        more.Back();
        FrameLoop.RunSeconds(2f);
        ((MenuViewHome)menu.GetView("Home")).Moregames();
        FrameLoop.RunSeconds(2f);

        Assert.Equal(new[] { "Game A", "Game B" }, Rows(more.grid1).Select(r => r.GetComponent<MoreBox>().LblTitle.text));
        Assert.Equal(list, PlayerPrefs.GetString("moregames"));
        Assert.True(Logged("Cannot resolve destination host(http://services.studio.example/el/more_pro_google.txt)"));
    }

    [Fact]
    public void WithNoCachedListTheBuiltInGamesOfTheMarketAreShown()
    {
        MenuMaster menu = OpenMenu();
        ((MenuViewHome)menu.GetView("Home")).Moregames();
        FrameLoop.RunSeconds(2f);

        List<GameObject> rows = Rows(((MenuViewMore)menu.GetView("More")).grid1);
        // With nothing cached and no server, seven built-in rows are shown and nothing is stored
        // under "moregames".
        Assert.Equal(7, rows.Count);
        Assert.StartsWith("https://play.google.com/store/apps/details?id=", rows[0].GetComponent<MoreBox>().Url);
        Assert.False(PlayerPrefs.HasKey("moregames"));
    }
}

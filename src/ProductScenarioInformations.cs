using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Which products are bought, and the campaign scenarios they open.
/// Product ids: 1-4 and 6-9 are the campaign scenarios after the free first one, 5 the flight
/// simulator, 10-13 the aircraft R380, R138, R47, R77, 14-18 the aircraft R57, R50, R87, R30,
/// R320 (no store item sells them), 19-22 the aircraft RU145, RN123, RBJ30, OG60. Product 0 is the
/// free content. A product is bought when any store item that holds it is in Master.PurchasedItems.
/// </summary>
public class ProductScenarioInformations
{
	/// <summary>
	/// Store item of the scenarios 6, 7, 8 and 9 together.
	/// </summary>
	public const string PRODUCT6_7_8_9 = "product6_7_8_9";

	/// <summary>
	/// Indexed by product id: the short ids of the store items that hold the product. The first
	/// one is the item that sells the product alone.
	/// </summary>
	public static string[][] StoreItemsThatContainsProductId = new string[][] {
		/* 0 */ new string[] { },
		/* 1 */ new string[] { "scenario1", "scenario1_2", "scenario1_2_3_4", "product1_2_3_4_6_7_8_9", "product_fs_all8" },
		/* 2 */ new string[] { "scenario2", "scenario1_2", "scenario2_3_4", "scenario1_2_3_4", "product1_2_3_4_6_7_8_9", "product_fs_all8" },
		/* 3 */ new string[] { "scenario3", "scenario3_4", "scenario2_3_4", "scenario1_2_3_4", "product1_2_3_4_6_7_8_9", "product_fs_all8" },
		/* 4 */ new string[] { "scenario4", "scenario3_4", "scenario2_3_4", "scenario1_2_3_4", "product1_2_3_4_6_7_8_9", "product_fs_all8" },
		/* 5 */ new string[] { "product_fs", "scenario5", "product_fs_380", "product_fs_all8" },
		/* 6 */ new string[] { "scenario6", "scenario6_7", PRODUCT6_7_8_9, "product1_2_3_4_6_7_8_9", "product_fs_all8" },
		/* 7 */ new string[] { "scenario7", "scenario6_7", PRODUCT6_7_8_9, "product1_2_3_4_6_7_8_9", "product_fs_all8" },
		/* 8 */ new string[] { "product8", "product8_9", PRODUCT6_7_8_9, "product1_2_3_4_6_7_8_9", "product_fs_all8" },
		/* 9 */ new string[] { "product9", "product8_9", PRODUCT6_7_8_9, "product1_2_3_4_6_7_8_9", "product_fs_all8" },
		/* 10 */ new string[] { "product_380", "product_fs_380" },
		/* 11 */ new string[] { "product_138", "product_fs_380" },
		/* 12 */ new string[] { "product_47" },
		/* 13 */ new string[] { "product_77" },
		/* 14 */ new string[] { },
		/* 15 */ new string[] { },
		/* 16 */ new string[] { },
		/* 17 */ new string[] { },
		/* 18 */ new string[] { },
		// The aircraft come with their scenario and with the simulator items that list them.
		/* 19 */ new string[] { "scenario6", "scenario6_7", PRODUCT6_7_8_9, "product1_2_3_4_6_7_8_9", "scenario5", "product_fs_380" },
		/* 20 */ new string[] { "scenario7", "scenario6_7", PRODUCT6_7_8_9, "product1_2_3_4_6_7_8_9", "scenario5", "product_fs_380" },
		/* 21 */ new string[] { "product8", "product8_9", PRODUCT6_7_8_9, "product1_2_3_4_6_7_8_9", "scenario5", "product_fs_380" },
		/* 22 */ new string[] { "product9", "product8_9", PRODUCT6_7_8_9, "product1_2_3_4_6_7_8_9", "scenario5", "product_fs_380" }
	};

	/// <summary>
	/// The campaign scenarios in menu order; the position is the level, the index of the scenario
	/// in the mission and challenge catalogues.
	/// </summary>
	static string[] scenarioIDs = { "FirstFlight", "Scenario1", "Scenario2", "Scenario3", "Scenario4", "Scenario6", "Scenario7", "Scenario8", "Scenario9" };

	/// <summary>
	/// Product that opens each campaign scenario, by level.
	/// </summary>
	static int[] scenarioProducts = { 0, 1, 2, 3, 4, 6, 7, 8, 9 };

	public static bool isProductPurchased(int productId)
	{
		if (productId == 0)
		{
			return true;
		}
		string[] items = StoreItemsThatContainsProductId[productId];
		return Master.StoreItems.Any(a => a.isPurchased && items.Contains(a.ShortID));
	}

	public static int countPurchasedOf(int[] productIds)
	{
		return productIds.Count(a => isProductPurchased(a));
	}

	/// <summary>
	/// The store item that stands for the product: a bought one that can be used, else any bought
	/// one, else the item that sells it alone. Null when no store item holds the product.
	/// </summary>
	public static StoreItem getBestStoreItemRepresentative(int productId)
	{
		List<StoreItem> items = new List<StoreItem>();
		foreach (string shortId in StoreItemsThatContainsProductId[productId])
		{
			StoreItem item = Master.StoreItems.FirstOrDefault(a => a.ShortID == shortId);
			if (item != null)
			{
				items.Add(item);
			}
		}

		StoreItem best = items.FirstOrDefault(a => a.StoreItemState == StoreItem.StoreItemStateEnum.PURCHASED_USABLE);
		if (best == null)
		{
			best = items.FirstOrDefault(a => a.isPurchased);
		}
		if (best == null)
		{
			best = items.FirstOrDefault();
		}
		return best;
	}

	/// <summary>
	/// Short id of the store item that sells the product alone.
	/// </summary>
	public static string getSingleStoreItemOfProduct(int productId)
	{
		return StoreItemsThatContainsProductId[productId][0];
	}

	/// <summary>
	/// The menu where the product's content is played: the campaign on its scenario, the flight
	/// simulator, or the aircraft choice. Outside the campaign the scenario stays the current one.
	/// </summary>
	public static ProductMenuLink getMenuLink(int productId)
	{
		int level = System.Array.IndexOf(scenarioProducts, productId);
		if (level >= 0)
		{
			return new ProductMenuLink("Campaign", scenarioIDs[level]);
		}
		if (productId == 5)
		{
			return new ProductMenuLink("FlightSimulator", Master.CampaignScenario);
		}
		return new ProductMenuLink("Aircraft", Master.CampaignScenario);
	}

	/// <summary>
	/// Level of a campaign scenario id, -1 for an unknown id.
	/// </summary>
	public static int GetLevelOfScenarioId(string scenarioId)
	{
		return System.Array.IndexOf(scenarioIDs, scenarioId);
	}

	/// <summary>
	/// One entry per campaign scenario, by level. Scenarios with missions show them on tab 0 and
	/// their challenges from tab 1; lastChallengeIndex is the highest challenge index in the
	/// challenge catalogue.
	/// </summary>
	public static CampaignInformation[] getCampaignInformations()
	{
		CampaignInformation[] infos = new CampaignInformation[scenarioIDs.Length];
		for (int i = 0; i < scenarioIDs.Length; i++)
		{
			infos[i].scenarioID = scenarioIDs[i];
			infos[i].scenarioTitle = Localization.Get(scenarioIDs[i]);
			infos[i].scenarioIndex = i;
			infos[i].hasMission = MissionSummary.getMissions(i).Count > 0;
			infos[i].lastChallengeIndex = ChallengerBase.getChallengers(i).Max(a => a.index);
			infos[i].challengerStartTab = infos[i].hasMission ? 1 : 0;
		}
		return infos;
	}
}

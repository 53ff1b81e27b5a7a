/// <summary>
/// The studio's other apps by bundle id; each group holds the ids of one app (lite and pro), so
/// that an app counts as installed when any of its versions is.
/// </summary>
public class CyvavanApps
{
	// !!! Keep synchronized with the store urls in MenuViewShopAndMore.reposMoreGames
	public static string[][] BundleIds = new string[][] {
		new string[] { "it.cyvavan.blues" },
		new string[] { "it.cyvavan.marinamilitare" },
		new string[] { "it.cyvavan.helicopter" },
		new string[] { "it.cyvavan.f18carrierlandingii", "it.cyvavan.f18carrierlandingiipro" },
		new string[] { "it.cyvavan.airfighters", "it.cyvavan.airfighterspro" },
		new string[] { "it.cyvavan.historicallandings" },
		new string[] { "it.cyvavan.hmsdestroyerlite", "it.cyvavan.hmsdestroyer" }
	};
}

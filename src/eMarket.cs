/// <summary>
/// The store a build is made for; Master.Market picks the store links, the remote file names and
/// the quality rules.
/// </summary>
public enum eMarket
{
	APPLE,
	GOOGLE,
	AMAZON,
	MAC,
	WIN
}

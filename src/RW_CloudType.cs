/// <summary>
/// Cloud cover, from a clear sky to overcast. The order is the one of the clouds slider in
/// MenuViewMeteo, which RW_Weather.GetFromSettings reads back.
/// </summary>
public enum RW_CloudType
{
	None,
	Few,
	Scattered,
	Broken,
	Overcast
}

using System;
using System.Globalization;

/// <summary>
/// The build's version data: the version name that is stored and shown, the build number, and the
/// version name as a comparable number.
/// </summary>
public class DynamicBuildCode
{
	/// <summary>
	/// Version name, "major.minor.patch". Master stores it as "Version" and compares it with the
	/// stored one to tell an update; RemoteConfig compares it with REQUIRED_VERSION.
	/// </summary>
	public const string VersionCode = "1.0.0";

	/// <summary>
	/// Build number, part of the user id made by Master.GetUniqueID.
	/// </summary>
	public const int BuildCode = 1;

	/// <summary>
	/// "major.minor.patch" as major*10000 + minor*100 + patch, so a later version gives a larger
	/// number: "1.2.3" gives 10203, "1.10" gives 11000. Missing parts count as 0.
	/// </summary>
	public static int VersionToNumber(string version)
	{
		string[] parts = version.Split('.');
		int number = 0;
		for (int i = 0; i < 3; i++)
		{
			number *= 100;
			if (i < parts.Length)
			{
				number += Int32.Parse(parts[i], CultureInfo.InvariantCulture);
			}
		}
		return number;
	}
}

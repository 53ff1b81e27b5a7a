using System.IO;

/// <summary>
/// File access for the game's own files under the data folder (cached images, purchase receipts).
/// </summary>
public class IOAccess
{
	public static bool FileExists(string path)
	{
		return File.Exists(path);
	}

	public static string PathCombine(string path1, string path2)
	{
		return Path.Combine(path1, path2);
	}

	public static void WriteAllBytes(string path, byte[] bytes)
	{
		File.WriteAllBytes(path, bytes);
	}
}

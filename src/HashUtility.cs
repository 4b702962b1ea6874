using System.Text;

/// <summary>
/// Hashes for data the server checks, in lower-case hex.
/// </summary>
public static class HashUtility
{
	public static string MD5(byte[] data)
	{
		byte[] hash = System.Security.Cryptography.MD5.HashData(data);
		StringBuilder hex = new StringBuilder(hash.Length * 2);
		foreach (byte b in hash) {
			hex.Append(b.ToString("x2"));
		}
		return hex.ToString();
	}
}

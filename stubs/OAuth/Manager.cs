// Plain stand-in of the OAuth 1.0a helper: they keep what they are given and answer not available where asked. Only the
// time stamp the game uses.
using System;

namespace OAuth
{
	public class Manager
	{
		/// <summary>Seconds since the Unix epoch, as a string.</summary>
		public static string GenerateTimeStamp()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
		}
	}
}

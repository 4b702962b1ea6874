// Plain stand-in of the native plug-in call that restores the process-wide cookie policy after a web SDK has changed it.
/// <summary>
/// Web SDKs may change the process-wide cookie policy. The game server session rides on a request
/// header, not on a cookie, and this build has no native cookie store, so there is nothing to restore.
/// </summary>
public static class CookiePolicyFixer
{
	public static void FixCookiePolicy()
	{
	}
}

// Plain stand-in of the Crittercism crash-reporting SDK: they keep what they are given and answer not available where asked.
// Breadcrumbs go to the log.
using UnityEngine;

public static class CrittercismAndroid
{
	public static void LeaveBreadcrumb(string breadcrumb)
	{
		Debug.Log("Breadcrumb: " + breadcrumb);
	}
}

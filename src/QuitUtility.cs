/*
 * Wraps Unity's application quit in one static call the game can use.
 */
using UnityEngine;

public static class QuitUtility
{
	public static void Quit()
	{
		Application.Quit();
	}
}

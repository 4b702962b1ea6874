/*
 * On enable, tells the nearest enclosing mini-game manager to make the player run.
 */
using UnityEngine;

public class MakePlayerRun : MonoBehaviour {
	MiniGameManager minigameManager = null;

	void OnEnable()
	{
		minigameManager = Utilities.GetComponentInParents<MiniGameManager>(transform);
		if (minigameManager != null)
		{
			minigameManager.MakePlayerRun();
		}
	}
}

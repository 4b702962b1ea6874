/*
 * On enable, tells the nearest enclosing mini-game manager to make the player stop.
 */
using UnityEngine;

public class MakePlayerStop : MonoBehaviour {
	MiniGameManager minigameManager = null;

	void OnEnable()
	{
		minigameManager = Utilities.GetComponentInParents<MiniGameManager>(transform);
		if (minigameManager != null)
		{
			minigameManager.MakePlayerStop();
		}
	}
}

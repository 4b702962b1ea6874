/*
 * Shows the frame for a rarity, where rarityFrames[i] belongs to rarityValues[i]. SetRarity turns
 * on every matching frame, turns off the rest, and remembers the last matching index. Start falls
 * back to rarity 0 if nothing was set before it. CurrentRarityObject returns the remembered frame,
 * or null.
 */
using UnityEngine;
using ThriftDataModel;

public class RarityController : MonoBehaviour {

	public int[] rarityValues;
	public GameObject[] rarityFrames;
	
	private int currentRarityIndex = -1;
	

	// Use this for initialization
	void Start () {
		// Skipped when SetRarity ran before Start, so an earlier choice is not overwritten.
		if (currentRarityIndex < 0) {
			SetRarity (0);
		}
	}
	
	public void SetRarity(int rarity) {
		for (int i = 0; i < rarityValues.Length; i++) {
			if (rarity == rarityValues[i]) {
				rarityFrames[i].SetActive(true);
				// A rarity with no match hides every frame without changing currentRarityIndex.
				currentRarityIndex = i;
			}
			else {
				rarityFrames[i].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Leaves currentRarityIndex unchanged.
	/// </summary>
	public void SetAllActive(bool isActive) {
		if (rarityFrames != null) {
			foreach(GameObject obj in rarityFrames) {
				obj.SetActive(isActive);
			}
		}
	}
	
	public GameObject CurrentRarityObject
	{
		get
		{
			if (currentRarityIndex < 0 || currentRarityIndex >= rarityFrames.Length) {
				return null;
			}
			return rarityFrames[currentRarityIndex];
		}
	}
}

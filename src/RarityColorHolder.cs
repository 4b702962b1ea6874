/*
 * Maps a rarity to a color through two parallel arrays, where rarityColors[i] belongs to
 * rarityValues[i]; the first match wins and an unknown rarity gives white.
 */
using UnityEngine;

public class RarityColorHolder : MonoBehaviour
{
	public int[] rarityValues;
    public Color[] rarityColors;
 
    public Color GetColorForRarity(int rarity)
    {
        for (int i = 0; i < rarityValues.Length; i++)
        {
            if (rarity == rarityValues[i])
            {
                return rarityColors[i];
            }
        }
        return Color.white;
    }
}

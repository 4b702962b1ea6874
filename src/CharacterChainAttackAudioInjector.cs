/*
 * When enabled, it looks up the parent hierarchy for a CharacterAudioOverride and registers each
 * configured attack-number/AudioSource pair with it. The search is retried on later enables, up to
 * three attempts in total, logging an error on each miss. Once an override is found, the field
 * stays set, so later enables register nothing again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Injects chain attack audio into the character audio override
/// </summary>
public class CharacterChainAttackAudioInjector : MonoBehaviour
{
    private CharacterAudioOverride overrides;
    private int searchCount = 0;

    public List<AudioIdxPair> chainAttackSFX;

    [System.Serializable]
    public class AudioIdxPair
    {
        public AudioSource sfx;
        public int attackNum;
    }

	private void OnEnable ()
    {
	    if(overrides == null && searchCount < 3)
        {
            overrides = Utilities.GetComponentInParents<CharacterAudioOverride>(transform);
            searchCount++;

            if(overrides != null)
            {
                for(int i=0, ie=chainAttackSFX.Count; i<ie; i++)
                {
                    AudioIdxPair pair = chainAttackSFX[i];
                    overrides.AddAudioForAttack(pair.attackNum, pair.sfx);
                }
            }
            else
            {
                Debug.LogError("CharacterChainAttackAudioInjector: could not find character audio override! Try number " + searchCount);
            }
        }
	}
}

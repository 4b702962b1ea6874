/*
 * Maps chain-attack numbers to AudioSources: adding an existing number replaces its source, and
 * looking up an unknown number returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterAudioOverride : MonoBehaviour
{
    Dictionary<int, AudioSource> chainAttackAudio = new Dictionary<int, AudioSource>();
    
    public void AddAudioForAttack(int attackNum, AudioSource audio)
    {
        chainAttackAudio[attackNum] = audio;
    }

    public AudioSource AudioForAttack(int num)
    {
        if(chainAttackAudio.ContainsKey(num))
        {
            return chainAttackAudio[num];
        }
        return null;
    }
}

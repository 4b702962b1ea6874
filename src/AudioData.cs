/*
 * Serializable pairing of a clip with the name used to look it up.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioData
{
    public AudioClip clip;

    public string name;
}

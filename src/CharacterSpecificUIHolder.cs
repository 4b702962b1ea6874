/*
 * Holds one texture for a character set icon, assigned in the inspector.
 */
using ThriftDataModel;
using UnityEngine;

public class CharacterSpecificUIHolder : MonoBehaviour
{

    public Texture2D characterSetIcon;
}

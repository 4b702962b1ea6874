/*
 * The three spark collectible colors: blue, green and red.
 */
using UnityEngine;

public enum CollectibleType
{
	SparkBlue, SparkGreen, SparkRed
}

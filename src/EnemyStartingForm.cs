/*
 * Starting form for an enemy: Robot, Car or Flyer.
 */
using UnityEngine;

[System.Serializable]
public enum EnemyStartingForm
{
	Robot,
	Car,
	Flyer
}

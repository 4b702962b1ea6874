/*
 * Character forms: Robot, Alt, and NoChange, which leaves the form unchanged.
 */
using UnityEngine;

public enum CharacterForm
{
	Robot,
	Alt,
	NoChange
}

/*
 * Enum of camera modes such as follow, highlight and jump views.
 */
using UnityEngine;

public enum CameraMode
{
	Follow, Deathblow, Highlight, CarFollow, DashFollow, RoadRageFollow, DyingFollow, VictoryFollow,
    JumpUp, JumpDown, JumpHover, HighlightFixed
}

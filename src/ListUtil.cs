/*
 * Sets NGUI anchors so that a widget follows the edges of another transform with no pixel offset.
 * Relative values are fractions of the target's size, where 0 is its left or bottom edge and 1 is
 * its right or top edge.
 */
using UnityEngine;

public class ListUtil
{
	public static void AnchorWidth(Transform anchorTo, UIWidget widget)
	{
		widget.leftAnchor.target = anchorTo;
		widget.leftAnchor.absolute = 0;
		widget.leftAnchor.relative = 0;
		widget.rightAnchor.target = anchorTo;
		widget.rightAnchor.absolute = 0;
		widget.rightAnchor.relative = 1;
	}

	/// <summary>
	/// The defaults stretch the widget over the full height, while for example top 0.5 and bot 0
	/// cover only the lower half.
	/// </summary>
	public static void AnchorHeight(Transform anchorTo, UIWidget widget, float top = 1, float bot = 0)
	{
		widget.topAnchor.target = anchorTo;
		widget.topAnchor.absolute = 0;
		widget.topAnchor.relative = top;
		widget.bottomAnchor.target = anchorTo;
		widget.bottomAnchor.absolute = 0;
		widget.bottomAnchor.relative = bot;
	}

	public static void AnchorAll(Transform anchorTo, UIWidget widget, float left, float right, float top, float bot)
	{
		widget.leftAnchor.target = anchorTo;
		widget.leftAnchor.absolute = 0;
		widget.leftAnchor.relative = left;
		widget.rightAnchor.target = anchorTo;
		widget.rightAnchor.absolute = 0;
		widget.rightAnchor.relative = right;
		widget.topAnchor.target = anchorTo;
		widget.topAnchor.absolute = 0;
		widget.topAnchor.relative = top;
		widget.bottomAnchor.target = anchorTo;
		widget.bottomAnchor.absolute = 0;
		widget.bottomAnchor.relative = bot;
	}
}

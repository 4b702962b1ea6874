/*
 * Attaches a press-to-play marker beside a UI widget, using the left or right variant.
 * AttachToWidget parents this object to the widget and offsets the chosen side by half the two
 * widths plus localOffset. It then applies the rotation and scale, and shifts depths so the side
 * draws at the widget's depth. CloneAndAttachToWidget copies this object first and attaches the
 * copy, leaving the original where it was.
 */
using UnityEngine;

public class PressToPlayWidget : MonoBehaviour
{
    public GameObject leftSided;
    public GameObject rightSided;

    public GameObject CloneAndAttachToWidget(UIWidget widget, bool isLeftSided = false, float localOffset = 0, float localRotation = 0, float localScale = 1)
    {
        GameObject clone = (GameObject) Instantiate(gameObject);
        clone.GetComponent<PressToPlayWidget>().AttachToWidget(widget, isLeftSided, localOffset, localRotation, localScale);
        return clone;
    }

    public void AttachToWidget(UIWidget widget, bool isLeftSided = false, float localOffset = 0, float localRotation = 0, float localScale = 1)
    {
        GameObject side = (isLeftSided) ? leftSided : rightSided;
        UIWidget sideWidget = side.GetComponent<UIWidget>();
        // For example, a 200-wide widget, a 60-wide side and an offset of 10 on the right give
        // (200+60)/2+10 = 140; the left side uses -140. The halving is integer division, so widths
        // of 201 and 60 give 130.
        float localPositionOffset = (isLeftSided ? -1 : 1) * ((widget.width + sideWidget.width) / 2 + localOffset);

        leftSided.SetActive(isLeftSided);
        rightSided.SetActive(!isLeftSided);

        gameObject.transform.parent = widget.transform;
        gameObject.transform.localScale = Vector3.one;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localRotation = Quaternion.AngleAxis(localRotation, new Vector3(0, 0, 1));
        side.transform.localPosition = new Vector3(localPositionOffset, 0, 0);
        side.transform.localScale = new Vector3(localScale, localScale, 1);

        // The offset is taken before the side's depth changes, so children keep their spacing from
        // the side. For example, widget depth 10, side depth 3 and child depth 5 give an offset of
        // 7 and a child depth of 12.
        int depthOffset = widget.depth - sideWidget.depth;
        UIWidget[] sideChildWidgets = sideWidget.GetComponentsInChildren<UIWidget>();
        sideWidget.depth = widget.depth;
        foreach (UIWidget childWidget in sideChildWidgets)
        {
            if (childWidget == sideWidget) continue;
            childWidget.depth += depthOffset;
        }
    }

}

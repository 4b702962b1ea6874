/*
 * Standard popup data with no additions, used for the low-stars popup.
 */
using UnityEngine;

public class LowStarsSceneModel : StandardPopupDataModel
{
    public LowStarsSceneModel() : base() { }
}

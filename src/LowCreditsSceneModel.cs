/*
 * Standard popup data with no additions, used as the low-credits popup model.
 */
using UnityEngine;

public class LowCreditsSceneModel : StandardPopupDataModel
{
    public LowCreditsSceneModel() : base() { }
}

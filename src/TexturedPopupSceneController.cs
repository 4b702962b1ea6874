/*
 * Standard popup that also shows the model's texture; a null texture leaves the image's existing
 * texture in place.
 */
using UnityEngine;

public class TexturedPopupSceneController : StandardPopupController
{
    public UITexture image;

    public override void Start()
    {
        base.Start();

        Texture tex = ((TexturedPopupSceneModel)model).image;

        if (tex != null)
        {
            image.mainTexture = tex;
        }
    }
}

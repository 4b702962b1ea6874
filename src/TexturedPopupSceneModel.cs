/*
 * Popup model adding a texture to the standard two-button popup data, with factory methods that
 * fill title, message, image and left and right button labels and actions. Every factory funnels
 * through FullWithTexture, which also sets the scene to TexturedPopupScene; the others only preset
 * labels and actions.
 */
using System;

using UnityEngine;

public class TexturedPopupSceneModel : StandardPopupDataModel
{
    public Texture image;

    public TexturedPopupSceneModel () : base() {

    }

    public static TexturedPopupSceneModel FullWithTexture(string title, string message,
                                                          string leftLabel, Action leftAction,
                                                          string rightLabel, Action rightAction,
                                                          Texture image) {
        return new TexturedPopupSceneModel {
            scene = SceneRegistry.Scene.TexturedPopupScene,
            title = title,
            message = message,
            image = image,
            leftLabel = leftLabel,
            leftAction = leftAction,
            rightLabel = rightLabel,
            rightAction = rightAction
        };
    }

    public static TexturedPopupSceneModel CancelOkWithTexture(Texture image, string title, string message, Action okAction, Action cancelAction = null)
    {
        // Cancel goes in the left slot and OK in the right; cancelAction may be null.
        return FullWithTexture(title, message, "Cancel", cancelAction, "OK", okAction, image);
    }
    
    public static TexturedPopupSceneModel NoYesWithTexture(Texture image, string title, string message, Action yesAction, Action noAction = null)
    {
        return FullWithTexture(title, message, "No", noAction, "Yes", yesAction, image);
    }
    
    public static TexturedPopupSceneModel OneWithTexture(Texture image, string title, string message, string buttonLabel, Action buttonAction)
    {
        // Passes null for the right label and action, filling only the left slot.
        return FullWithTexture(title, message, buttonLabel, buttonAction, null, null, image);
    }
    
    public static TexturedPopupSceneModel OkWithTexture(Texture image, string title, string message)
    {
        // Left-slot OK button with no action attached.
        return FullWithTexture(title, message, "OK", null, null, null, image);
    }

    public static TexturedPopupSceneModel OkWithTexture(Texture image, string title, string message, Action okAction)
    {
        return FullWithTexture(title, message, "OK", okAction, null, null, image);
    }

    public static TexturedPopupSceneModel NetworkErrorWithTexture(Texture image, Action retry)
    {
        // Left button quits through QuitUtility.Quit; right button runs retry.
        return FullWithTexture(
            "Cannot Connect", "Would you like to try again?",
            "Quit", QuitUtility.Quit, "Retry", retry, 
            image
        );
    }

    public static TexturedPopupSceneModel NetworkErrorNonFatalWithTexture(Texture image, Action okAction)
    {
        // Non-fatal variant: a single OK button running okAction, with no quit option.
        return OkWithTexture(
            image,
            "Cannot Connect", "Please try again later.", okAction
        );
    }

}

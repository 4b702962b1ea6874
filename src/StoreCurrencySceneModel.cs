/*
 * Popup model with no members of its own beyond PopupController.Model.
 */
using UnityEngine;

public class StoreCurrencySceneModel : PopupController.Model
{
    public StoreCurrencySceneModel() : base() {}
}

/*
 * Popup model that holds one store item, with its scene set to the bundle popup.
 */
using ThriftDataModel;

public class BundlePopupDataModel : PopupController.Model
{
    public ThriftDataModel.StoreItem bundle;

    public BundlePopupDataModel() : base()
    {
        scene = SceneRegistry.Scene.BundlePopup;
    }
}

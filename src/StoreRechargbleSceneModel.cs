using UnityEngine;

/// <summary>
/// Store recharable scene model.
/// </summary>
public class StoreRechargbleSceneModel : SceneModel 
{
	/// <summary>
	/// Not read by the shown controller, which sets its heading text directly.
	/// </summary>
	public string headingString = "STORE";
}

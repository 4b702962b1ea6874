/*
 * Shows the asset preloader's progress, stage by stage, in a label and pushes the opening
 * cinematic scene when the startup manager's callback fires. The polling starts in Awake without
 * waiting for anything. The scene push does not depend on it, so the scene can leave before
 * "Done!" is shown.
 */
using System.Collections;
using UnityEngine;

public class OpeningPreLoadSceneController : GameSceneController<OpeningPreLoadSceneModel>
{
    public UILabel downloadLabel;

    public override void Awake()
    {
        base.Awake();

        StartCoroutine(PollPreloader());
		
        // The destroyed-object check stops a late callback from pushing a scene out of a
        // controller that no longer exists.
        Singleton<StartupManager>.Instance.Callback(() =>
        {
            if (this == null)
            {
                return;
            }

            OpeningCinematicSceneModel model = new OpeningCinematicSceneModel();
            SceneTransitionManager.PushToScene(SceneRegistry.Scene.OpeningCinematic, model, false);
        });
    }
	
    IEnumerator PollPreloader()
    {
        yield return StartCoroutine(WaitForDownloadStatus(TF2AssetBundlePreLoader.TF2AssetPreLoadStatus.Started,			"Loading..."));
        yield return StartCoroutine(WaitForDownloadStatus(TF2AssetBundlePreLoader.TF2AssetPreLoadStatus.DoneCharacters,   "Transporting Characters"));
        yield return StartCoroutine(WaitForDownloadStatus(TF2AssetBundlePreLoader.TF2AssetPreLoadStatus.DoneMelee,       "Transporting Melee Weapons"));
        yield return StartCoroutine(WaitForDownloadStatus(TF2AssetBundlePreLoader.TF2AssetPreLoadStatus.DoneRanged,      "Transporting Ranged Weapons"));
        yield return StartCoroutine(WaitForDownloadStatus(TF2AssetBundlePreLoader.TF2AssetPreLoadStatus.DoneTech,        "Transporting Tech"));
        yield return StartCoroutine(WaitForDownloadStatus(TF2AssetBundlePreLoader.TF2AssetPreLoadStatus.DoneDefaultGear, "Transporting Gear"));
        yield return StartCoroutine(WaitForDownloadStatus(TF2AssetBundlePreLoader.TF2AssetPreLoadStatus.DoneMission,    "Acquiring Objectives"));

        // Only reached after the last stage, Mission, reports preloaded.
        downloadLabel.text = "Done!";
    }

    /// <summary>
    /// Labels the stage immediately, then polls the preloader once per frame until that stage is
    /// done.
    /// </summary>
    IEnumerator WaitForDownloadStatus(TF2AssetBundlePreLoader.TF2AssetPreLoadStatus status, string stringToDisplay)
    {
        downloadLabel.text = stringToDisplay;

        while (!Singleton<TF2AssetBundlePreLoader>.Instance.IsAssetPreLoaded(status))
        {
            yield return null;
        }
    }	
}

using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ThriftDataModel;
using UnityEngine;

/// <summary>
/// Full-screen loading overlay shown before a mission starts, with a random tip from the data
/// model's tutorial texts; it fades out once the mission is ready.
/// </summary>
public class MinigameLoadingScreenController : MonoBehaviour
{
	public UIPanel loadingScreen;
	public UILabel tipTitle;
	public UILabel tipText;
	public float fadeTime = 0.5f;

	public void ShowLoadingScreen()
	{
		loadingScreen.gameObject.SetActive(true);
		loadingScreen.alpha = 1f;
	}

	public void DisplayRandomTipOnSessionReady()
	{
		Singleton<StartupManager>.Instance.Callback(() => {
			List<TutorialTextEntry> tips = Singleton<DataModelManager>.Instance.DataModel.TutorialText.Values.ToList();
			if (tips.Count > 0) {
				TutorialTextEntry tip = tips[Random.Range(0, tips.Count)];
				tipTitle.text = tip.Title;
				tipText.text = tip.Text;
			}
		});
	}

	public IEnumerator FadeLoadingScreen()
	{
		for (float t = 0f; t < fadeTime; t += Time.deltaTime) {
			loadingScreen.alpha = 1f - t / fadeTime;
			yield return null;
		}
		loadingScreen.alpha = 0f;
		loadingScreen.gameObject.SetActive(false);
	}
}

using UnityEngine;

/// <summary>
/// The health bar above an actor; it follows the actor's health, flashes on critical hits and can
/// be hidden until the actor is reused.
/// </summary>
public class ActorUI3D : MonoBehaviour
{
	public UISlider healthBar;
	public GameObject critIndicator;

	Actor actor;

	void OnEnable()
	{
		actor = Utilities.GetComponentInParents<Actor>(transform);
		healthBar.gameObject.SetActive(true);
	}

	void Update()
	{
		if (actor != null) {
			healthBar.value = actor.GetCurrentHPRatio();
		}
	}

	public void FireCritTween()
	{
		if (critIndicator != null) {
			Utilities.FireAllNGUITweens(critIndicator);
		}
	}

	public void Hide()
	{
		healthBar.gameObject.SetActive(false);
	}
}

using UnityEngine;

/// <summary>
/// On-screen feedback for touch steering: the pad shows while a finger is down and its sprite
/// follows the steering direction.
/// </summary>
public class DpadManager : MonoBehaviour
{
	public UISprite pad;
	public string leftSprite;
	public string rightSprite;
	public string neutralSprite;

	public void Left() { pad.spriteName = leftSprite; }
	public void Right() { pad.spriteName = rightSprite; }
	public void Neutral() { pad.spriteName = neutralSprite; }

	public void Touch()
	{
		pad.gameObject.SetActive(true);
		Neutral();
	}

	public void Release()
	{
		pad.gameObject.SetActive(false);
	}
}

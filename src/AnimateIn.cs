/*
 * Chains objects through nextObject: preparation runs down the whole chain at once, while starting
 * advances one link only as the previous one finishes.
 */
using UnityEngine;

public class AnimateIn : MonoBehaviour 
{
	public GameObject nextObject;

	public virtual void PrepareAnimation()
	{
		if (nextObject)
		{
			nextObject.GetComponent<AnimateIn>().PrepareAnimation();
		}
	}

	public virtual void StartAnimating()
	{
		DoneAnimating();
	}

	protected virtual void DoneAnimating()
	{
		if (nextObject)
		{
			nextObject.GetComponent<AnimateIn>().StartAnimating();
		}
	}
}

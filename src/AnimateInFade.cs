/*
 * Fade-in link for an AnimateIn chain: preparing hides the object after preparing later links, and
 * starting shows it and tweens its UISprite alpha up from zero over 0.5 seconds before handing on.
 */
using UnityEngine;
using Holoville.HOTween;

public class AnimateInFade : AnimateIn 
{
	public override void PrepareAnimation()
	{
		base.PrepareAnimation();
		gameObject.SetActive(false);
	}

	public override void StartAnimating()
	{
		gameObject.SetActive(true);
		
		SequenceParms parms = new SequenceParms().OnComplete(DoneAnimating);
		Sequence sequence = new Sequence(parms);
		UISprite sprite = GetComponent<UISprite>();
		Color prevColor = sprite.color;
		prevColor.a = 0;
		sequence.Append(HOTween.From(sprite,0.5f, "color", prevColor));
		sequence.Play();
	}
}

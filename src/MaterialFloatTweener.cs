/*
 * Tweens one float property of the material linearly from StartValue to EndValue as the base class
 * reports progress.
 */
using UnityEngine;

public class MaterialFloatTweener : MaterialTweener 
{
		public float StartValue;
		public float EndValue;
		
	    public override void ApplyFirst()
    	{
			TweenMaterial.SetFloat(PropertyName, StartValue);    	    
    	}

	    protected override void Process(float elapsedTime, float normalizedTime)
	    {
	        // From 0 to 10, a normalized time of 0.25 gives 2.5.
	        float value = (EndValue - StartValue) * normalizedTime + StartValue;
    	    TweenMaterial.SetFloat(PropertyName, value); 
    	}
}

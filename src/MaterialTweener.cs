/*
 * Drives a timed change of a material property in real time. Begin records a start time, and each
 * Update ticks, turning elapsed time into a 0-to-1 fraction that subclasses apply in Process. When
 * time runs out it applies the end value, marks itself complete and calls OnComplete. Reverse
 * flips the direction mid-run, and the renderer's material is instanced on first use and destroyed
 * with this component.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class MaterialTweener : MonoBehaviour
{
    public string PropertyName;
    public float Duration;
    public bool RunOnStart = false;
    public Action OnComplete = null;    

    float startTime, lastTime;
    bool running, complete;
    bool isMaterialInstanced;
    Renderer attachedRenderer;
    
    
    Dictionary<string, object> extraData;
 
    public MaterialTweener()
    {
        extraData = new Dictionary<string, object>();
        Reset();
        this.isMaterialInstanced = false;
    }
    
    /// Start is called on the frame when a script is enabled just before
    /// any of the Update methods is called the first time.
    void Start ()
    {
        if ( RunOnStart )
    	{
    	    ApplyFirst();
    	    Begin(); 
    	}
    }
    
    // Update is called once per frame
    void Update ()
    {
        Tick();
    }
    
    public void Reset()
    {
    	running = false;
    	complete = false;
   	}

    private void Tick()
    {
        if (running)
        {
	        // Real time since startup is used, so a changed Time.timeScale does not slow the
	        // tween.
	        float now = Time.realtimeSinceStartup;
		    float elapsedTime = now - startTime;
		    bool inProgress = elapsedTime < Duration;
		    float normalizedTime = elapsedTime / Duration;
		    
		    if(!playForward) {
		    	elapsedTime = Duration - elapsedTime;
		    	normalizedTime = 1.0f - normalizedTime;
		    }
		    
		    if (inProgress)
		    {
		        Process(elapsedTime, normalizedTime);
		    }
		    else
		    {
		        // Measured from the previous tick, this is positive when that tick was still
		        // inside the duration, so the final value is applied once on the tick that crosses
		        // the end.
		        float remain = Duration - (lastTime - startTime);
		        if (remain > 0)
		        {
		            if (playForward) {
		            	Process(Duration, 1.0f);
		            }
		            else {
		            	Process(0.0f, 0.0f);
		            }
		        }
		        running = false;
		        complete = true;
		        if (OnComplete != null)
		            OnComplete();            
		    }
		    lastTime = now;
		}
    }

    protected abstract void Process(float elapsedTime, float normalizedTime);
    
    public abstract void ApplyFirst();

    public void Begin()
    {
        startTime = Time.realtimeSinceStartup;
        lastTime = startTime;
        running = true;
    }
    
    public bool IsRunning()
    {
    	return running;
    }
    
    public bool IsComplete()
    {
    	return complete;
    }

	public Material TweenMaterial
	{
	    get 
		{ 		    
			// Renderer.material gives this object its own copy of the material, so the flag
			// records that OnDestroy must destroy it.
			this.isMaterialInstanced = true;
		    return this.AttachedRenderer.material;
		}		
	}
	
	Renderer AttachedRenderer
	{
		get
		{
			if (this.attachedRenderer == null)
			{
				this.attachedRenderer = this.GetComponentInChildren<Renderer>();
			}
			
			return this.attachedRenderer;
		}
	}
	
	void OnDestroy()
	{
        if (this.isMaterialInstanced)
        {
            GameObject.DestroyImmediate(this.TweenMaterial);
        }
    }
    
    public void SetExtraData(string key, object data)
    {
        extraData[key] = data;
    }
    
    public object GetExtraData(string key)
    {
        // The dictionary indexer throws for a key that was never set.
        return extraData[key];
    }
    
    private bool playForward = true;
    
	public void Reverse()
	{
		playForward = !playForward;
		if(running) {
			float now = Time.realtimeSinceStartup;
		    // Mirrors progress. With Duration 2 and 0.5 s played, startTime moves to 1.5 s ago,
		    // and the reversed fraction 1 - 0.75 equals the 0.25 reached so far.
		    float remainTime = Duration - (now - startTime);
		    float newStartTime = now - remainTime;
		    startTime = newStartTime;
		}
	}
}

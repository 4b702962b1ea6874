/*
 * Main interactive phase of the gacha reveal: the player swipes to spin a cube of sparks until its
 * speed reaches 1, then the cubes explode and the next phase starts. FixedUpdate turns elapsed
 * time and a decaying swipe value into one speed that drives the particle intensity, progress bar,
 * spin animations, colour cycling and the small cubes' in-and-out drifting. A coroutine waits for
 * full speed and for GearModelsHolder to finish loading before releasing the cubes to physics and
 * easing the pedestal spin back to normal speed.
 */
using UnityEngine;
using System.Collections;

public class PlayPhase : MonoBehaviour
{
	private const string CUBE_PARENT_ANIM_NAME = "cubeanim";
	private const string PEDESTAL_ANIM_NAME = "pedestalanim";
	
	public SwipeGestureController  swipe;
    public float dragMultiplier;
    public float maxDrag;
    public float decaySpeed;
    public float rotationMultiplier;
    public float pedestalRotationMultiplier;
    public float endRevealSpinDelay;
    public float cubeDestWaitTime;
    public float minDisplaceAnimSpeed;
    public float maxDisplaceAnimSpeed;
    public float displaceDistMultiplier;
    public float endExplosiveForce;
	
	public Transform explosionPoint;
    
    public MonoBehaviour nextPhase;
    public  GearModelsHolder gearModels;
	public UISprite interactionBackground;
	public UISprite interactionFiller;
    
    public float timeToNextPhase;
	
	
	public ParticleController currentParticleSystem;
	public GameObject sparkCube;
	public GameObject sparkCubeParent;
	public GameObject pedestalSpinner;
	
	/// <summary>
	/// Signed swipe energy; its magnitude is kept between 1 and maxDrag and decays toward 1.
	/// </summary>
	float decayRate;
	float sceneTime;
	
	public GameObject loadingDisplay;
	
	public RarityColorHolder rarityColor;
	public float maxColorChangeSpeed;
	public float minColorChangeSpeed;
	float colorIndex;
	
	public GachaRevealAudioController audioController;
	
	/// <summary>
	/// Per-cube state for the out-and-back drift in UpdateCubeAnim.
	/// </summary>
	class CubeAnimData {
		public Vector3 oriLocalPos;
		public Vector3 currentDir;
        public Transform cubeRef;
        public bool isMovingAway = false;
        public float endWait = 0;
        /// <summary>
        /// Starts at -1 so the first update immediately begins an outward leg.
        /// </summary>
        public float worldDisplacement = -1;
	}
	
	CubeAnimData[] tessCube;
	
	float minCubeSpeed;
	float maxCubeSpeed;
	bool doneSpinning;
    
    void Start()
    {
		minCubeSpeed = 0;
		maxCubeSpeed = 0.25f;
		doneSpinning = false;
   
		audioController.PlayLoopSfx();
        swipe.dragDelegate = InputDrag;
        currentParticleSystem.gameObject.SetActive(true);
		interactionBackground.gameObject.SetActive(true);
		interactionFiller.gameObject.SetActive(true);
        sparkCubeParent.gameObject.SetActive(true);
        sparkCube.gameObject.SetActive(true);
        
		
		//initialize cubes
		sceneTime = 0;
		int cc = 0;
		tessCube = new CubeAnimData[sparkCube.transform.childCount]; 

		foreach(Transform c in sparkCube.transform)
		{
			tessCube[cc] = new CubeAnimData();
			tessCube[cc].cubeRef = c;
			tessCube[cc].oriLocalPos = c.localPosition;
			// Points toward the centre; the first flip in UpdateCubeAnim turns it outward.
			tessCube[cc].currentDir = (-c.localPosition).normalized;
			cc++;
		}
		
        StartCoroutine(Transition());
    }
	
	void FixedUpdate()
	{
		sceneTime += Time.fixedDeltaTime;
		
		// Both bounds rise with time, so speed reaches 1 by timeToNextPhase even without input;
		// maxCubeSpeed reaches 1 at half that time, the earliest finish with a full swipe.
		minCubeSpeed = Mathf.Clamp(0f + 1f * (sceneTime / timeToNextPhase),0,1);
		maxCubeSpeed = Mathf.Clamp(0.5f + 1f * (sceneTime / timeToNextPhase),0,1);
		float cubeSpeed = 0;
		float intensity = 0;
		
		// The sign of decayRate picks the side it decays on; either way its magnitude stays at
		// least 1, so intensity never drops below 1/maxDrag. Example: maxDrag 10 and decayRate 5
		// give intensity 0.5.
		if ( decayRate >= 0 )
		{
			decayRate -= Time.fixedDeltaTime * decaySpeed;
			decayRate = Mathf.Clamp (decayRate, 1, maxDrag);
		}
		else
		{
			decayRate += Time.fixedDeltaTime * decaySpeed;
			decayRate = Mathf.Clamp (decayRate, -maxDrag, -1);
		}
		
		intensity = Mathf.Abs(decayRate / maxDrag);
		
		// Example: at half of timeToNextPhase the minimum is 0.5 and the maximum 1, so intensity
		// 0.5 gives a speed of 0.75.
		cubeSpeed = minCubeSpeed + (intensity * (maxCubeSpeed - minCubeSpeed));
		
		if (cubeSpeed >= 1)
			doneSpinning = true;
		
		currentParticleSystem.intensity = cubeSpeed;
		
		interactionFiller.width = (int)(cubeSpeed * interactionBackground.width);
		
		sparkCubeParent.animation[CUBE_PARENT_ANIM_NAME].speed = cubeSpeed * rotationMultiplier;
        pedestalSpinner.animation[PEDESTAL_ANIM_NAME].speed = cubeSpeed * pedestalRotationMultiplier;
		// Colours step through rarityColors faster as speed rises; a colorIndex of 5.3 with four
		// colours selects index 1.
		colorIndex += Time.fixedDeltaTime * Mathf.Lerp(minColorChangeSpeed, maxColorChangeSpeed, cubeSpeed);
		SetSplashColors(rarityColor.rarityColors[(int)colorIndex % rarityColor.rarityColors.Length]);
		
		UpdateCubeAnim(currentParticleSystem.intensity);
	}

    /// <summary>
    /// Adds to the signed energy; FixedUpdate applies the clamp and decay.
    /// </summary>
    public void InputDrag(Vector2 delta)
    {
        decayRate += delta.x * dragMultiplier;
		
    }
    
    /// <summary>
    /// Each cube alternates an outward leg of random length up to maxDist with a return leg
    /// covering its current offset from its start, reversing direction each time and pausing up to
    /// cubeDestWaitTime between legs. Remaining distance shrinks by speed times the fixed step,
    /// which relies on the direction being unit length.
    /// </summary>
    void UpdateCubeAnim(float intensity)
    {
		float cubeSpeed = minDisplaceAnimSpeed + (intensity *
																	(maxDisplaceAnimSpeed - minDisplaceAnimSpeed));
		float maxDist = intensity * displaceDistMultiplier;
		
		foreach(var c in tessCube)
		{
			if (c.endWait > 0)
			{
				c.endWait -= Time.fixedDeltaTime;
			}
			else
			{
				if (c.worldDisplacement <= 0)
				{
					c.isMovingAway = !c.isMovingAway;
					c.currentDir = -c.currentDir;

					if (!c.isMovingAway)
					{
						c.worldDisplacement  = (c.cubeRef.localPosition-c.oriLocalPos).magnitude;
					}
					else
					{
						c.worldDisplacement = UnityEngine.Random.Range(0, maxDist);
					}
					
					c.endWait = UnityEngine.Random.value * cubeDestWaitTime;	
				}
				
				Vector3 direction = c.currentDir;
				c.worldDisplacement -= direction.magnitude * cubeSpeed * Time.fixedDeltaTime;
				c.cubeRef.localPosition += direction * cubeSpeed * Time.fixedDeltaTime;
			}  
		}
    }

    /// <summary>
    /// Disabling this component stops FixedUpdate but not this coroutine, which keeps running to
    /// ease the pedestal.
    /// </summary>
    IEnumerator Transition()
    {
        while (!doneSpinning)
        {
            yield return null;
        }
		
		audioController.PlayOpenSfx();
		
        if (gearModels.IsGearLoading)
        {
            loadingDisplay.SetActive(true);
            while (gearModels.IsGearLoading)
            {
                yield return null;
            }
            loadingDisplay.SetActive(false);
        }
		swipe.dragDelegate = null;
		
        this.interactionBackground.gameObject.SetActive(false);
		this.interactionFiller.gameObject.SetActive(false);
        this.enabled = false;
        sparkCubeParent.animation.Stop();
        // Cubes are moved out from under the spinning parent and given colliders, gravity and an
        // outward blast from explosionPoint.
        foreach (var cube in tessCube)
        {
            cube.cubeRef.collider.enabled = true;
            cube.cubeRef.parent = sparkCubeParent.transform.parent;
			cube.cubeRef.rigidbody.useGravity = true;
			cube.cubeRef.rigidbody.AddExplosionForce(endExplosiveForce, explosionPoint.position, 30);
        }
		
        nextPhase.enabled = true;
        
        currentParticleSystem.StopAllParticles();
		
        float totalTime = 0;
        float sparkHideTime = endRevealSpinDelay;
        float startRotateSpeed = pedestalSpinner.animation[PEDESTAL_ANIM_NAME].speed;

        // Eases the pedestal animation speed from its last value to 1 over endRevealSpinDelay.
        while (totalTime <= sparkHideTime)
        {
            totalTime += Time.deltaTime;

            pedestalSpinner.animation[PEDESTAL_ANIM_NAME].speed = Mathf.Lerp(startRotateSpeed, 1, totalTime / sparkHideTime);
            yield return null;
        }
    }
	
	void SetSplashColors(Color currentColor)
	{
		currentParticleSystem.color = currentColor;
		pedestalSpinner.renderer.materials[0].SetColor("_Glow",currentColor);
		
		interactionFiller.color = interactionFiller.color = currentColor;
	}
}

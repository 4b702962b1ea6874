using UnityEngine;
using System;


public class CachedParticleSystem : MonoBehaviour, ICacheable
{
	private GameObject prefab;
	private float age=0;
	public float lifespan;

	private ParticleSystem[] particleSystems;
	private int idNum;

	private IKillParticles killParticlesOwner;

	public void Awake()
	{
		// The true argument includes inactive children, so pooled objects that are parked inactive
		// still have all their systems found.
		particleSystems = GetComponentsInChildren<ParticleSystem>(true);
		if(particleSystems.Length == 0) //Didnt find ParticleSystems meaning it's likely a TrailRenderer
		{
			TrailRenderer[] trails  = GetComponentsInChildren<TrailRenderer>(true);
			if(trails.Length > 0)
			{ //Set lifespan to the highest trailtime which should make it last for the longest trail given
				for(int i = 0; i < trails.Length; i++)
				{
					// For a trail, the effect lasts as long as its longest trail time. Lifespan
					// only ever grows, so an Inspector value larger than the computed one stays.
					lifespan = Mathf.Max(lifespan, trails[i].time);
				}
			}
			else
				Debug.LogWarning(name + " has no ParticleSystems or TrailRenderers in object heirarchy!"); //No trail or particle systems, imporper prefab setup for this component and may not work as expected!
		}
		else
		{
			for (int i=0; i<particleSystems.Length; i++)
			{
				// A system stops emitting after its duration, and its last particle lives for
				// startLifetime more. For example, a duration of 2 and a startLifetime of 1.5 give
				// a lifespan of 3.5.
				lifespan = Mathf.Max(lifespan, particleSystems[i].duration + particleSystems[i].startLifetime);
			}
		}
		idNum = UnityEngine.Random.Range(10000000, 99999999);	
	}

	// Note that the particles get stopped and cleared
	// just after the object goes inactive.
	void OnDisable() {
		foreach(ParticleSystem child in particleSystems) {
			if (child != null) 
			{
				child.Stop();
				child.Clear();
			} else {
				Debug.LogError("CachedParticleSystem.OnDisable: Attempting to stop child particle system, but child particle system has become null");
			}
		}
	}
				   
	public GameObject CacheKey()
	{
		return prefab;
	}
				   
	/// <summary>
	/// This runs on every fetch from the pool. Age is reset and each system is cleared before Play,
	/// so reused effects start over with no leftover particles.
	/// </summary>
	public void Initialize( GameObject prefabIn )
	{
		prefab = prefabIn;
		age = 0;
		// Restart every particle system from the beginning
		for (int i=0; i<particleSystems.Length; ++i)
		{
			ParticleSystem child = particleSystems[i];
			child.Stop();
			child.Clear();
			child.Play();
		}
			
	}

	/// <summary>
	/// The owner is unregistered before the object goes back to the pool, so a later kill from that
	/// owner cannot release an effect that has been reused.
	/// </summary>
	public void Remove() {
		if(killParticlesOwner != null) {
			killParticlesOwner.KillParticlesUnregister(Kill);
		}
		Singleton<ParticleFactory>.Instance.ReleaseParticleSystem(this);
	}

	public void AddKillParticlesOwner(IKillParticles owner) {
		if(owner != null) {
			killParticlesOwner = owner;
			killParticlesOwner.KillParticlesRegister(Kill);
		}
	}

	public void Kill(){
		Remove();
	}

	public void Update()
	{
		age += Time.deltaTime;
		// A negative lifespan keeps the effect alive until it is killed or removed.
		if ( lifespan >= 0 && age > lifespan )
			Remove();
	}
	
	public int GetID() {
		return idNum;
	}
}

public class ParticleFactory : Singleton<ParticleFactory>
{
	InstanceCache particleCache;
	int numLiveInstances = 0;
	
	GameObject actives;
	private ParticleEffectAudioController audioController;

	public void Awake()
	{
		GameObject g = new GameObject();
		g.name = "Inactive Particles";
		g.transform.parent = transform;
		particleCache = new InstanceCache( g );
		
		actives = new GameObject();
		actives.name = "Active Particles";
		actives.transform.parent = transform;
	}
	
	public void CleanData()
	{
		particleCache.ClearCache();
	}
	
	public GameObject GetParticleSystem( GameObject prefab )
	{
		GameObject go = particleCache.RetrieveOrCreate<CachedParticleSystem>(prefab);
		CachedParticleSystem p = go.GetComponent<CachedParticleSystem>();
		if ( p == null )
			p = go.AddComponent<CachedParticleSystem>();
		// This count goes up on every fetch and down on every release. A double Remove makes it
		// drop too far.
		++numLiveInstances;
		
		// Parent this to another "keeper" game object so the hierarchy doesn't get pollutted:
		go.transform.parent = actives.transform;
		
		// Set it going
		p.Initialize(prefab);

		// This field is overwritten on each call, so it only holds the audio controller of the
		// most recent effect.
		audioController = go.GetComponent<ParticleEffectAudioController>();
		if(audioController != null){
			audioController.PlaySfx();
		}
			
		return go;
	}

	/// <summary>
	/// The owner can kill the effect early through the registered Kill callback.
	/// </summary>
	public GameObject GetParticleSystem(GameObject prefab, IKillParticles owner) {
		GameObject go = GetParticleSystem(prefab);
		CachedParticleSystem p = go.GetComponent<CachedParticleSystem>();
		if ( p != null && owner != null) {
			p.AddKillParticlesOwner(owner);
		}

		return go;
	}
	
	public void ReleaseParticleSystem( CachedParticleSystem partSys )
	{
		--numLiveInstances;
		particleCache.Store(partSys);
	}
}

/*
 * Instantiates every environment prefab under this object, wires them all to one shared segment
 * cache and one shared obstacle cache, and hands out segments and obstacle groups from the current
 * environment. Timed transitions, given through SetEnvironmentTransitions, switch the current
 * environment once startTiming is set. Switching to a different environment applies its render
 * settings and makes the next requested segment come from the optional transition environment.
 * Released segments and obstacle groups go back into the shared caches for reuse.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TF2Environment {
	public class EnvironmentSystem : MonoBehaviour {
		public List<Environment> environments;
		
		[HideInInspector]
		public PathManager path;
		[HideInInspector]
		public Camera gameCam;
		
		private int currentEnvironmentIdx;
		/// <summary>
		/// Instances in the same order as environments, so transition Element values index both
		/// lists.
		/// </summary>
		private List<Environment> envObjects;
		private InstanceCache segmentCache;
		private InstanceCache obstacleCache;
		
		[HideInInspector]
		public bool startTiming;
		
		private List<ThriftDataModel.EnvTransition> transitions;
		private float elapsedTime;
		private int nextTransitionIdx;
		private bool needsTransition;
		
		public Environment transitionEnvironmentPrefab;
		private Environment transitionEnvironment;
		
		void Awake() {
			if (environments.Count == 0) {
				Debug.LogError(name + " has no environments to use!");
			}
			envObjects = new List<Environment>();
			
			segmentCache = new InstanceCache(gameObject);
			obstacleCache = new InstanceCache(gameObject);
		}
		
		void Start() {
			// envObjects[i] is read right after Add. This works because the list starts empty and
			// grows in step with i.
			for (int i = 0; i < environments.Count; i++) {
				Environment env = Instantiate(environments[i]) as Environment;
				env.transform.parent = transform;
				envObjects.Add(env);
				
				envObjects[i].segmentFactory.SetCacheObject(segmentCache);
				envObjects[i].obstacleFactory.SetCacheObject(obstacleCache);
			}
			
			if (transitionEnvironmentPrefab != null) {
				GameObject env = Instantiate(transitionEnvironmentPrefab.gameObject) as GameObject;
				env.transform.parent = transform;
				transitionEnvironment = env.GetComponent<Environment>();
				
				transitionEnvironment.segmentFactory.SetCacheObject(segmentCache);
				transitionEnvironment.obstacleFactory.SetCacheObject(obstacleCache);
			}
			
			startTiming = false;
			elapsedTime = 0;
			// SetEnvironmentTransitions uses transition 0 as the starting environment, so timing
			// begins with the second entry.
			nextTransitionIdx = 1;
		}
		
		void Update() {
			if (startTiming) {
				elapsedTime += Time.deltaTime;
				
				// check for transition
				if (transitions != null && nextTransitionIdx < transitions.Count) {
					// At most one transition is applied per frame. If several start times have
					// passed, the rest follow on later frames.
					if (elapsedTime >= transitions[nextTransitionIdx].StartTime) {
						SwitchToEnvironmentAtIdx(transitions[nextTransitionIdx].Element);
						nextTransitionIdx++;
					}
				}
			}
		}
		
		public void SetEnvironmentTransitions(List<ThriftDataModel.EnvTransition> transitions) {
			// The list must hold at least one entry. The starting index is set without applying
			// its render settings.
			this.transitions = transitions;
			
			// use the element at the very beginning as the current environment
			currentEnvironmentIdx = transitions[0].Element;
			
			// transitions aren't updated until play timer actually starts
		}
		
		public void SwitchToEnvironmentAtIdx(int idx) {
			if (idx < 0 || idx >= envObjects.Count) {
				Debug.LogError("Invalid environment index " + idx + " setting to 0!");
				idx = 0;
			}
			
			// Switching to the same index leaves needsTransition false, so no transition segment
			// is inserted.
			needsTransition = !(currentEnvironmentIdx == idx);
			currentEnvironmentIdx = idx;
			
			LoadCurrentEnvironmentRenderSettings();
		}
		
		public void LoadCurrentEnvironmentRenderSettings() {
			envObjects[currentEnvironmentIdx].renderSettings.ApplySettings(path, gameCam);
		}
		
		public ObstacleGroup GetObstacleGroupForTags(List<ObstacleTag> tags) {
			return envObjects[currentEnvironmentIdx].obstacleFactory.GetObstacleGroupForTags(tags);
		}
		
		public Segment GetPathSegment(SegmentExit exit) {
			Segment segment;
			
			// Only one segment comes from the transition environment per switch, because the flag
			// clears on use.
			if (needsTransition && transitionEnvironment != null) {
				segment = transitionEnvironment.segmentFactory.GetPathSegment(exit);
				needsTransition = false;
			} else {
				segment = envObjects[currentEnvironmentIdx].segmentFactory.GetPathSegment(exit);
			}
			
			return segment;
		}
		
		public void ReleaseObstacleGroup(ObstacleGroup obstacleGroup) {
			// Store returns the group to the cache shared by all environments.
			obstacleCache.Store<ObstacleGroup>(obstacleGroup);
		}
		
		public void ReleasePathSegment(Segment segment) {
			segmentCache.Store<Segment>(segment);
		}
	}
}

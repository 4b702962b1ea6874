/*
 * Groups one environment's obstacle factory, segment factory and render settings. RequireComponent
 * guarantees that all three exist, and Awake fills the public references from them, replacing any
 * inspector values.
 */
using UnityEngine;

namespace TF2Environment {
	[RequireComponent(typeof (EnvRenderSettings))]
	[RequireComponent(typeof (SegmentFactory))]
	[RequireComponent(typeof (ObstacleFactory))]
	public class Environment : MonoBehaviour {
		public ObstacleFactory obstacleFactory;
		public SegmentFactory segmentFactory;
		public EnvRenderSettings renderSettings;
		
		void Awake() {
			obstacleFactory = GetComponent<ObstacleFactory>();
			segmentFactory = GetComponent<SegmentFactory>();
			renderSettings = GetComponent<EnvRenderSettings>();
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

namespace TF2Environment {
	/// <summary>
	/// A pooled cluster of obstacles. Each time it is taken from the pool its obstacles are whole
	/// again.
	/// </summary>
	public class ObstacleGroup : MonoBehaviour, ICacheable, ITaggable<ObstacleTag> {
		public List<ObstacleTag> tags = new List<ObstacleTag>();

		/// <summary>
		/// The prefab this group was made from, set by the factory; the pool key.
		/// </summary>
		[HideInInspector]
		public GameObject prefab;

		Obstacle[] obstacles;

		void Awake() {
			obstacles = GetComponentsInChildren<Obstacle>(true);
		}

		void OnEnable() {
			foreach (Obstacle obstacle in obstacles) {
				obstacle.Restore();
			}
		}

		public GameObject CacheKey() {
			return prefab;
		}

		public List<ObstacleTag> GetTags() {
			return tags;
		}
	}
}

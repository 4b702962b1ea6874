using System.Collections.Generic;
using UnityEngine;

namespace TF2Environment {
	/// <summary>
	/// Picks obstacle groups of one environment by weight among those whose tags are all allowed.
	/// Each pick divides the group's weight by one more, so the same group rarely comes twice in a
	/// row; every penaltyDecayTime seconds one penalty is taken back.
	/// </summary>
	public class ObstacleFactory : MonoBehaviour {
		public List<WeightedObject> obstacleGroups = new List<WeightedObject>();

		InstanceCache cache;

		void Awake() {
			foreach (WeightedObject entry in obstacleGroups) {
				entry.originalWeight = entry.weight;
			}
		}

		void Update() {
			foreach (WeightedObject entry in obstacleGroups) {
				if (entry.penaltyCount > 0) {
					entry.penaltyTimer += Time.deltaTime;
					if (entry.penaltyTimer >= entry.penaltyDecayTime) {
						entry.penaltyTimer = 0;
						entry.penaltyCount--;
						ApplyPenalty(entry);
					}
				}
			}
		}

		public void SetCacheObject(InstanceCache cacheObject) {
			cache = cacheObject;
		}

		public ObstacleGroup GetObstacleGroupForTags(List<ObstacleTag> tags) {
			List<WeightedObject> candidates = Utilities.GetWeightedObjectsWithTags<ObstacleTag, ObstacleGroup>(obstacleGroups, tags);
			if (candidates.Count == 0) {
				return null;
			}
			WeightedObject picked = Utilities.GetRandomWeightedObject(candidates);
			picked.penaltyCount++;
			picked.penaltyTimer = 0;
			ApplyPenalty(picked);

			ObstacleGroup group = cache.RetrieveOrCreate<ObstacleGroup>(picked.gameObject).GetComponent<ObstacleGroup>();
			group.prefab = picked.gameObject;
			return group;
		}

		static void ApplyPenalty(WeightedObject entry) {
			entry.weight = entry.originalWeight / (1 + entry.penaltyCount);
		}
	}
}

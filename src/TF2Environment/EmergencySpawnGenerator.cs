/*
 * Creates a row of extra EnemySpawnPoint instances from a prefab. Starting at activeSegment, it
 * follows exit links to the first segment whose exit lies at least 5 units past minZ, and parents
 * the new points to that segment. If no such segment is reached, the returned list is empty.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TF2Environment {
	public class EmergencySpawnGenerator : MonoBehaviour {
		public EnemySpawnPoint emergencySpawnPrefab;
		public int numberToAdd = 3;
		public int spacing = 7;
		
		public List<EnemySpawnPoint> AddSpawnPoints(Segment activeSegment, float minZ) {
			List<EnemySpawnPoint> spawnPoints = new List<EnemySpawnPoint>();
			
			// Find the segment that contains the minZ
			bool added = false;
			
			Segment segment = activeSegment;
			while (!added && segment != null) {
				// Segments that end before minZ + 5 are skipped through their exit's nextSegment.
				if (segment.exit.transform.position.z < minZ + 5) {
					segment = segment.exit.nextSegment;
				} else {
					for (int i = 0; i < numberToAdd; i++) {
						float z = minZ + 5 + (i/numberToAdd)*spacing;
						// With the default spacing of 7 and numberToAdd of 3, x runs -7, 0 and 7.
						float x = -spacing + (i%numberToAdd) * spacing;
						GameObject addedObject = (GameObject) Instantiate(emergencySpawnPrefab.gameObject);
						EnemySpawnPoint addedSpawnPoint = addedObject.GetComponent<EnemySpawnPoint>();
						if (addedSpawnPoint == null) {
							Debug.LogError("ERROR: emergencySpawnPrefab has no EnemySpawnPoint component!");
						}
						Utilities.ReparentTransformWRT(segment.transform,addedSpawnPoint.transform);
						// Position is set in world space after reparenting, keeping the prefab's
						// y.
						addedSpawnPoint.transform.position = new Vector3(x, addedSpawnPoint.transform.position.y, z);
						spawnPoints.Add(addedSpawnPoint);
					}				
					added = true;
				}
			}
			return spawnPoints;
		}
	}
}

/*
 * Spawns an enemy prefab every spawnIterDelay seconds and moves each enemy along the PathManager's
 * path by distance. enemies and enemyDistances are parallel lists that must always be added to and
 * removed from together. An enemy is dropped when it was destroyed elsewhere or when its placed x
 * is exactly zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyGeneratorStub : MonoBehaviour {
	public GameObject enemyPrefab;
	public List<GameObject> enemies;
	public List<float> enemyDistances;
	public float dt;
	private PathManager pathManager;
	
	public float spawnIterDelay = 3.0f;
	public float enemySpeed = 1.0f;
	public float spawnDist = 100.0f;

	// Use this for initialization
	void Awake () {
		enemies = new List<GameObject>();
		enemyDistances = new List<float>();
		pathManager = GetComponent<PathManager>();
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		float moveDist = enemySpeed * Time.deltaTime;
		
		for (int i = 0; i < enemies.Count; i++) {
			GameObject enemy = enemies[i];
			if (enemy == null) {
				enemies.RemoveAt(i);
				enemyDistances.RemoveAt(i);
				// Step back after RemoveAt so the element that shifted into slot i is not skipped.
				i--;
			}
			else {						
				float dist = enemyDistances[i];
				dist += moveDist;
				enemyDistances[i] = dist;
				
				enemy.transform.position = pathManager.PlaceForDistance(dist).position;
				if (enemy.transform.position.x == 0) {
					Debug.Log("EnemyGeneratorStub.Spawn: Destroying enemy");
					Destroy(enemy);
					enemies.RemoveAt(i);
					enemyDistances.RemoveAt(i);
					i--;
				}
			}
		}
		
		dt += Time.deltaTime;
		
		if (dt > spawnIterDelay) {
			// Subtracting instead of zeroing keeps the overshoot, so 3.2 s accumulated against a 3
			// s delay leaves 0.2 s toward the next spawn.
			dt -= spawnIterDelay;
			Spawn();
		}
	}
	
	void Spawn() {
		Debug.Log("EnemyGeneratorStub.Spawn: Spawning enemy");	
		GameObject enemy = Instantiate(enemyPrefab) as GameObject;
		enemies.Add(enemy);
		
		// New enemies start spawnDist further along the path than the current runDistance.
		float initialDist = pathManager.runDistance + spawnDist;
		enemyDistances.Add(initialDist);
		enemy.transform.position = pathManager.PlaceForDistance(initialDist).position;
	}
}

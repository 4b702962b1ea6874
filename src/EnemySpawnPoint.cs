using UnityEngine;

public class EnemySpawnPoint : MonoBehaviour {	
	public string moveSequence;
	
	private bool used = false;
		
	// Just takes care of grabbing all of the potential spawn points from
	// the game object
	private EnemySpawnPoint[] otherSpawnPoints;
	
	void Awake() {
		// GetComponents also returns this component itself. Used() therefore checks every spawn
		// point on the same object.
		otherSpawnPoints = GetComponents<EnemySpawnPoint>();
	}
	
	public void Initialize() {
		used = false;
	}
	
	public bool UsedRaw() {
		return used;
	}
	
	/// <summary>
	/// A point counts as used if any spawn point on the same object has spawned an enemy.
	/// </summary>
	public bool Used() {
		if (used) return true;
		
		foreach (EnemySpawnPoint esp in otherSpawnPoints) {
			if (esp.UsedRaw()) return true;
		}
		
		return false;
	}
	
	public void SpawnEnemy(Enemy enemy) {
		enemy.transform.position = gameObject.transform.position;
		used = true;
	}
}

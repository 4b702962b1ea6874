/*
 * Sums health over a list of boss enemies and sends the current-to-max ratio to the HUD on each
 * Update call. Max HP is cached and recomputed only after AddBoss or ClearBosses mark it dirty;
 * current HP is summed again on every call.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossManager {
	public UIController hudController;
	
	// Component boss list
	private List<Enemy> bosses;
	
	// cache
	private float maxHP;
	private bool dirty;
	
	public BossManager() {
		bosses = new List<Enemy>();
		dirty = true;
	}

	public void AddBoss(Enemy boss) {
		bosses.Add(boss);
		dirty = true;
	}
	
	public void ClearBosses() {
		bosses.Clear();
		dirty = true;
	}
	
	// max hp cache mechanism
	public float GetMaxHP() {
		// Changes to a boss's own max HP are not seen until the next AddBoss or ClearBosses.
		if(dirty) {
			float total = 0f;
			for (int i = 0; i < bosses.Count; i++) {
				total += bosses[i].GetMaxHP();
			}
			maxHP = total;
			dirty = false;
		}
		return maxHP;
	}
	
	public float GetCurrentHP() {
		float total = 0f;
		for (int i = 0; i < bosses.Count; i++) {
			// Negative HP is clamped to 0, so bosses at 50 and -20 total 50, not 30.
			total += Mathf.Max(0f, bosses[i].GetCurrentHP());
		}
		return total;
	}
	
	public float GetCurrentHPRatio() {
		float max = GetMaxHP();
		float current = GetCurrentHP();
		// With a max of 200 and a current of 50, the ratio is 0.25.
		return current / max;
	}

	public void Update() {
		if(hudController != null) {
			hudController.SetCurrentBossHPValue(GetCurrentHPRatio());
		}
	}
	
	private void DebugDump() {
		Debug.LogError("Max = " + GetMaxHP() + " Current = " + GetCurrentHP() + " Ratio = " + GetCurrentHPRatio());
		Debug.LogError("count = " + bosses.Count);
		Debug.LogError("dirty = " + dirty);
		for (int i = 0; i < bosses.Count; i++) {
			Debug.LogError("Boss-" + i + ": Max = " + bosses[i].GetMaxHP() + " Current = " + bosses[i].GetCurrentHP());
		}
	}
}

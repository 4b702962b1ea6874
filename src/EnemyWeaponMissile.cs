/*
 * Fires volleys of arc missiles described by the selected MissilePattern, each aimed at a lane and
 * a height with small random jitter. Fire remembers the missiles of the latest volley, and Update
 * then keeps them all at the same depth so the volley advances as a line.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MissilePattern {
	public List<MissileFlightParameters> missiles;
}

public class EnemyWeaponMissile : EnemyWeaponRanged {
	public List<MissilePattern> patterns;
	public int patternIndex = 0;
	
	private List<Projectile> missiles;
    
	public void Awake() {
		missiles = new List<Projectile>();
	}
	
	static int groupNum = 1;
	
	public override void Fire() {
		// An out-of-range patternIndex makes Fire do nothing.
		if (patternIndex < patterns.Count) {
			MissilePattern pattern = patterns[patternIndex];
			
			missiles.Clear();
			foreach (MissileFlightParameters param in pattern.missiles) {
				ArcMissile p = GetNewProjectile() as ArcMissile;
				if (p != null) {
					float dx = param.relative ? transform.position.x : 0.0f;
					// Lane x is laneX times 10, plus the weapon's x when relative. For example,
					// laneX 1 and not relative lands between 9.75 and 10.25, with height within
					// one unit of finalHeight.
					p.SetTargetLane(transform, param.laneX*10.0f + dx + Random.Range (-0.25f,0.25f), param.finalHeight + Random.Range (-1.0f,1.0f));
					p.Fire(transform);
					p.sourceWeapon = this;
					missiles.Add(p);
				}
			}
			TriggerMuzzleFlash(transform);
			groupNum++;
		}		
	}
    
    public override void Update() {
        base.Update();
        if (missiles.Count > 0) {
            bool first = true;
            // maxZ is the largest z among the active missiles. If none are active it stays 0, and
            // every missile is moved to that depth.
            float maxZ = 0;
            foreach (Projectile missile in missiles) {
                if (missile.gameObject.activeInHierarchy) {
                    if (first) {
                        maxZ = missile.transform.position.z;
                        first = false;
                    } else {
                        if (missile.transform.position.z > maxZ) {
                            maxZ = missile.transform.position.z;
                        }
                    }
                }
            }
            foreach (Projectile missile in missiles) {
                missile.transform.position = new Vector3(missile.transform.position.x, missile.transform.position.y, maxZ);
            }
        }
    }
} // EnemyWeaponMissile

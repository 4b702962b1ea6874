using UnityEngine;
using System.Collections.Generic;
using System;

/**
 * This class defines what an enemy will do in terms of movement and weapon fire.
 * A MoveSequence has a list of MoveActions and for each MoveAction you specify
 * a motion type, a weapons state. For each MoveAction you must also specify a 
 * duration or a distance.
 */
[Serializable]
public class MoveSequence
{
	public string name;
	private GameObject gameObject;
	private GameObject targetObject;
	public BoundryBehavior boundryBehavior;

	/// <summary>
	/// Each action runs until its Step returns true, then the next one starts. An empty list makes
	/// Go start nothing, and the first Step then marks the sequence done.
	/// </summary>
	public List<MoveAction> moveActions;
	private int curMoveActionIndex_ = 0;

	private bool isDone;
	
	private int curMoveActionIndex {
		get{ return curMoveActionIndex_; }
		set{ curMoveActionIndex_ = value; }
	}

	// Deep copy is needed because enemies must have their own copy,
	// not pointers to Inspector or global values.
	public static MoveSequence DeepCopy(MoveSequence sequence) {
		MoveSequence newSequence = new MoveSequence();
		newSequence.name = sequence.name;
		newSequence.boundryBehavior = sequence.boundryBehavior;
		
		newSequence.moveActions = new List<MoveAction>();
		foreach(MoveAction moveAction in sequence.moveActions) {
			newSequence.moveActions.Add(MoveAction.DeepCopy(moveAction));
		}
		return newSequence;
	}

	/// <summary>
	/// Calling Go with no arguments keeps the previous game object and target, which is how a
	/// looping sequence restarts itself. A null target passed alongside a game object replaces the
	/// stored target.
	/// </summary>
	public void Go(GameObject gameObjectIn = null, GameObject targetObjectIn = null) {
		if(gameObjectIn != null) {
			gameObject = gameObjectIn;
			targetObject = targetObjectIn;
		}

		isDone = false;
		curMoveActionIndex = 0;
		if(curMoveActionIndex < moveActions.Count) {
			moveActions[curMoveActionIndex].Go(gameObject, targetObject);
		}
	}
	
	public void Step(float dt) {
		if(curMoveActionIndex >= 0 && curMoveActionIndex < moveActions.Count) {
			if(moveActions[curMoveActionIndex].Step(dt)) {
				curMoveActionIndex++;				
				if(curMoveActionIndex >= moveActions.Count) {
				
					// A looping sequence restarts right here, so isDone never turns true and the
					// Mover never switches it to another sequence.
					if(boundryBehavior == BoundryBehavior.Loop) {
						Go();
					} else {
						isDone = true;
					}
				} else {
					moveActions[curMoveActionIndex].Go(gameObject, targetObject);
				}
			}
		} else {
			isDone = true;
		}
	}

	public void Stop() {
		if(curMoveActionIndex >= 0 && curMoveActionIndex < moveActions.Count) {
			moveActions[curMoveActionIndex].Stop();
		}
		// -1 marks the sequence as stopped. ActiveWeapon, IsMovementUnbounded and RotateTowards
		// all treat any out-of-range index as idle.
		curMoveActionIndex = -1;
	}
	
	public WeaponChoice ActiveWeapon() {
		if(curMoveActionIndex >= 0 && curMoveActionIndex < moveActions.Count) {
			return moveActions[curMoveActionIndex].ActiveWeapon();
		} else {
			return WeaponChoice.NoFire;
		}
	}
	
	public bool IsDone() {
		return isDone;
	}
	
	public bool IsMovementUnbounded() {
		if(curMoveActionIndex >= 0 && curMoveActionIndex < moveActions.Count) {
			return moveActions[curMoveActionIndex].unbounded;
		} else {
			return false;
		}
	}
	
	public void RotateTowards(float angle) {
		if(curMoveActionIndex >= 0 && curMoveActionIndex < moveActions.Count) {
			moveActions[curMoveActionIndex].RotateTowards(angle);
		}
	}
}

/*
 * The Mover is a controller class for an enemy. It takes as input a MoveSequence,
 * which is made of MoveActions. 
 */
public class Mover: MonoBehaviour {
	public bool moverEnabled;	// Disable/enable without changing actual moveSequence.

	Enemy enemy;
	
	public MoveSequence curMoveSequence;
	GameObject targetGameObject;			// The gameObject that the MoveSequence acts on. E.g. to find player: PlayerController.instance.gameObject

	private bool inhibitTransform = false;
	
	/// <summary>
	/// With Stop behavior this delays the reset. The first done frame only sets this flag, and the
	/// next done frame goes back to sequence 0.
	/// </summary>
	bool resetNextFrame;
	/// <summary>
	/// Records how many sequences came from the Inspector, so ClearMoveSequences can drop only the
	/// ones added at runtime.
	/// </summary>
	int numBuiltInMoveSequences;
	public List<MoveSequence> moveSequences;
	System.Random randomMove;

	public void Awake() {
		enemy = GetComponent<Enemy>();
		
		randomMove = new System.Random();
		
		numBuiltInMoveSequences = moveSequences.Count;
	}
	
	// Returns the value of curMoveSequence.
	public MoveSequence Go(int moveSequenceIndex, GameObject target) {
		MoveSequence newMoveSequence = null;

		if(curMoveSequence != null) {
			curMoveSequence.Stop();
		}
		curMoveSequence = null;
		
		// Check bounds on the index:
		if(moveSequenceIndex >= 0 && moveSequenceIndex < moveSequences.Count) {
			newMoveSequence = Go(moveSequences[moveSequenceIndex], target);
		}
		
		return newMoveSequence;
	}

	// Hard-set a new move sequence without having to hit the move sequence state machine.
	// Parameter target: the target of the move sequence, usually the player. If null, the
	// 	player is looked for.
	public MoveSequence Go(MoveSequence moveSequence, GameObject target = null) {
		// When no target is given, the player becomes the target. This needs
		// PlayerController.instance to exist.
		if(target == null) {
			target = PlayerController.instance.gameObject;
		}
		targetGameObject = target;
		
		MoveSequence newMoveSequence = null;
		if(curMoveSequence != null) {
			curMoveSequence.Stop();
		}
		// The sequence is run as given, not copied. Every Mover that is handed the same instance
		// shares its action state.
		curMoveSequence = moveSequence;
		
		// Kick it off if it is valid:
		if(curMoveSequence != null) {
			curMoveSequence.Go(gameObject, targetGameObject);
			newMoveSequence = curMoveSequence;
			// A fresh start clears any pending Stop reset, so it cannot carry over into the new
			// sequence.
			resetNextFrame = false;
		}

		return newMoveSequence;
	}
	
	// Convenience functions:
	public MoveSequence Go(int moveSequenceIndex) {
		return Go(moveSequenceIndex, null);
	}

	public void StartOver() {
		Go(0, targetGameObject);
	}
	
	/// <summary>
	/// Names are matched exactly, and the first match wins. If names repeat, the later entries can
	/// never be found by name.
	/// </summary>
	public int GetMoveSequenceIndex(string moveSequenceName) {
		for(int i = 0; i < moveSequences.Count; ++i) {
			if(moveSequences[i].name == moveSequenceName) {
				return i;
			}
		}
		return -1;
	}
	
	public string GetCurrentMoveSequenceName() {
		if(curMoveSequence != null) {
			return curMoveSequence.name;
		} else {
			return null;
		}
	}
	
	public void TryToRunSequence(string moveSequenceName) {
		int index = GetMoveSequenceIndex(moveSequenceName);
		if(index != -1) {
			Go(moveSequences[index]);
		}
	}
	
	public void FixedUpdate() {
		if(!moverEnabled) {
			return;
		}

		if(curMoveSequence != null) {
			if(!curMoveSequence.IsDone()) {
				curMoveSequence.Step(Time.fixedDeltaTime);
			}
			
			// This is checked again after Step, so a sequence that finishes on this tick is
			// switched in the same FixedUpdate.
			if(curMoveSequence.IsDone()) {
				int nextMoveIndex = -1;
				switch(curMoveSequence.boundryBehavior) {
				case BoundryBehavior.Loop:
					// Going by name restarts the first sequence with that name. Sequences that
					// loop already restart inside Step, so this mainly serves ones that report
					// done another way.
					nextMoveIndex = GetMoveSequenceIndex(curMoveSequence.name);
					break;
				case BoundryBehavior.Stop:
					if(resetNextFrame) {
						nextMoveIndex = 0;
					} else {
						resetNextFrame = true;
					}
					break;
				case BoundryBehavior.NextRandom:
					// Trailing digits are stripped to find the family prefix. For example,
					// "Charge12" becomes "Charge", so "Charge1" and "Charge3" are candidates, and
					// so is any name that starts with "Charge".
					string moveSequencePrefix = curMoveSequence.name;
					while(moveSequencePrefix.Length > 0 && moveSequencePrefix[moveSequencePrefix.Length-1] >= '0' && moveSequencePrefix[moveSequencePrefix.Length-1] <= '9') {
						moveSequencePrefix = moveSequencePrefix.Remove(moveSequencePrefix.Length-1);
					}

					List<string> randomSequenceNames = new List<string>();
					foreach(MoveSequence move in moveSequences) {
						if(move.name != curMoveSequence.name && move.name.IndexOf(moveSequencePrefix) == 0) {
							randomSequenceNames.Add(move.name);
						}
					}
					
					// If no other sequence shares the prefix, the current sequence is the only
					// candidate.
					if(randomSequenceNames.Count == 0) {
						randomSequenceNames.Add(curMoveSequence.name);
					}
					nextMoveIndex = randomMove.Next(0, randomSequenceNames.Count);
					nextMoveIndex = GetMoveSequenceIndex(randomSequenceNames[nextMoveIndex]);
					break;
				case BoundryBehavior.Reset:
					nextMoveIndex = 0;
					break;
				case BoundryBehavior.Next:
					nextMoveIndex = GetMoveSequenceIndex(curMoveSequence.name);
					if(nextMoveIndex == -1) {
						nextMoveIndex = 0;
					} else {
						// This moves to the next entry in list order and wraps around to 0 after
						// the last one.
						nextMoveIndex++;
						if(nextMoveIndex >= moveSequences.Count) {
							nextMoveIndex = 0;
						}
					}
					break;
				case BoundryBehavior.StateMachineStop:
					// EnemyDirector will take care of it.
					break;
				}
				
				if(nextMoveIndex >= 0 && nextMoveIndex >= 0 && nextMoveIndex < moveSequences.Count) {
					if(curMoveSequence.name != moveSequences[nextMoveIndex].name) {
						// The transition is logged only when the name changes, so a sequence that
						// restarts itself adds nothing to the log.
						enemy.LogBehavior("'" + curMoveSequence.name + "' --> '" + moveSequences[nextMoveIndex].name + "' (Mover)");
					}
					Go(nextMoveIndex);
				}
			}


			// The weapon is updated every tick, even on the frame the sequence was just replaced.
			enemy.SetActiveWeapon(curMoveSequence.ActiveWeapon());
		}
	}
	
	// Convenience function for checking if the Mover is done with its sequence.
	public bool IsDone() {
		if(curMoveSequence != null) {
			return curMoveSequence.IsDone();
		} else {
			return true;
		}
	}
	
	// Convenience function for checking if the current movement is unbounded.
	public bool IsMovementUnbounded() {
		if(curMoveSequence != null) {
			return curMoveSequence.IsMovementUnbounded();
		} else {
			return false;
		}
	}
	
	public void SetInhibitTransform(bool value) {
		inhibitTransform = value;
	}
	
	public bool InhibitTransform() {
		return inhibitTransform;
	}
	
	public void AddMovementSequence(MoveSequence moveSequence) {
		if(GetMoveSequenceIndex(moveSequence.name) == -1) {
			moveSequences.Add(moveSequence);
		}
	}

	public bool CanMoveLaterally(WeaponChoice weaponChoice) {
		return !enemy.IsFiring() || enemy.CanFireWhileMoving(weaponChoice);
	}
	
	public void RotateTowards(float angle) {
		if(curMoveSequence != null) {
			curMoveSequence.RotateTowards(angle);
		}
	}
	
	// Clears all move sequences that were added after start.
	public void ClearMoveSequences() {
		// Sequences added through AddMovementSequence sit after the built-in ones, so cutting from
		// numBuiltInMoveSequences onward removes only those.
		if(moveSequences.Count > numBuiltInMoveSequences) {
			moveSequences.RemoveRange(numBuiltInMoveSequences, moveSequences.Count-numBuiltInMoveSequences);
		}
	}
	
	public bool IsTouchingLayer(int layer) {
		return enemy.NumCollisionsWithLayer(layer) > 0;
	}
}

/*
 * Keeps an enemy's action states as bit flags on the StateMachine base. InitStateDefs fills a
 * table keyed by flag value with each state's forbidden-transition mask, duration and optional
 * entry coroutine, and getStateDef serves that table to the base. The enum overloads cast to int
 * and forward to the base, and AttemptSetState also starts the entry coroutine. InitStateDefs must
 * run before any lookup, as the table is null until then.
 */
using System.Collections;
using System.Collections.Generic;

public class EnemyStateMachine : StateMachine
{
	public class EnemyStateDef : StateDef
	{
		public EnterStateCallback onEnterStateCallback = null;
	}

	public delegate IEnumerator EnterStateCallback();

	Dictionary<int, EnemyStateDef> enemyStateDefs;

	public void InitStateDefs()
	{
		Enemy enemyRef = GetComponent<Enemy>();

		enemyStateDefs = new Dictionary<int, EnemyStateDef>()
		{
			{ 1,	new EnemyStateDef 
				{ state = 1, forbiddenTransitions = 9,		duration = -1 } } ,
			{ 2, new EnemyStateDef 
				{ state = 2, forbiddenTransitions = 10,	duration = -1 } },
			{ 4, new EnemyStateDef 
				{ state = 4, forbiddenTransitions = 12,	duration = -1,		onEnterStateCallback = enemyRef.OnJump } },
			{ 8, new EnemyStateDef 
				{ state = 8,				duration = -1 } },
			{ 16, new EnemyStateDef 
				{ state = 16, forbiddenTransitions = 152,		duration = -1,		onEnterStateCallback = enemyRef.OnEnterAltForm } },
			{ 32, new EnemyStateDef 
				{ state = 32, forbiddenTransitions = 168,			duration = -1,		onEnterStateCallback = enemyRef.OnEnterRobotForm } },
			{ 64, new EnemyStateDef 
				{ state = 64, forbiddenTransitions = 72,			duration = 1,		onEnterStateCallback = enemyRef.OnGotHit } },
			{ 128, new EnemyStateDef 
				{ state = 128, forbiddenTransitions = 136,			duration = -1 } },
			{ 256, new EnemyStateDef 
				{ state = 128, forbiddenTransitions = 264,			duration = -1 } },
			{ 512, new EnemyStateDef 
				{ state = 128, forbiddenTransitions = 520,			duration = -1 } }
		};
	}

	/// <summary>
	/// 768 is 256 | 512, the last two keys of the table.
	/// </summary>
	public static EnemyActionState EnemyActionState_AllAttacks = (EnemyActionState)768;

	public void Reset()
	{
		ClearStates(0);
	}

	public override StateDef getStateDef(int state)
	{
		// Throws KeyNotFoundException for any value that is not a single table key, such as a
		// combination of flags.
		return enemyStateDefs[state];
	}

	public bool AttemptSetState(EnemyActionState attemptState)
	{
		if (AttemptSetState((int)attemptState))
		{
			// The coroutine starts only when the base accepted the state; a refused attempt
			// returns false without it.
			if (enemyStateDefs[(int)attemptState].onEnterStateCallback != null)
			{
				StartCoroutine(enemyStateDefs[(int)attemptState].onEnterStateCallback());
			}

			return true;
		}

		return false;
	}

	public void AttemptEndState(EnemyActionState attemptState)
	{
		AttemptEndState((int)attemptState);
	}

	public bool InState(EnemyActionState checkState)
	{
		return InState((int)checkState);
	}

	public void AttemptXform(EnemyActionState AttemptForm)
	{
		// The new form is set before the old one is ended, and the old one is ended only if that
		// set succeeded; a RobotForm request while in robot form falls through to the alt check
		// below.
		if (InState(EnemyActionState.RobotForm))				// in ROBOT
		{
			if (AttemptForm == EnemyActionState.AltForm || AttemptForm == EnemyActionState.NotSet)
			{
				if (AttemptSetState(EnemyActionState.AltForm))
				{
					AttemptEndState(EnemyActionState.RobotForm);
				}
				return;
			}
		}

		if (InState(EnemyActionState.AltForm))				// in ALT
		{
			if (AttemptForm == EnemyActionState.RobotForm || AttemptForm == EnemyActionState.NotSet)
			{
				if (AttemptSetState(EnemyActionState.RobotForm))
				{
					AttemptEndState(EnemyActionState.AltForm);
				}
			}
			return;
		}
	}

	public override void DebugLogStates()
	{
		string debugText = string.Empty;

		foreach (EnemyActionState e in System.Enum.GetValues(typeof(EnemyActionState)))
		{
			int test = (int)e;

			// Lists members whose bits are all active and skips 0, which would always match;
			// activeStates 5 lists the members equal to 1 and 4, joined by commas.
			if ((activeStates & test) == test && test != 0)
			{
				if (debugText != string.Empty)
				{
					debugText = debugText + ", ";
				}
				debugText = debugText + e.ToString();
			}
		}

		UnityEngine.Debug.Log(name + " has active states: " + debugText);
	}
}

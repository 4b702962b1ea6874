/*
 * Tracks the player's action states as bit flags on the StateMachine base, with a table keyed by
 * flag that holds each state's forbidden-transition mask, duration and optional enter and exit
 * coroutines. InitStateDefs builds the table and then registers OnEnterState and OnExitState with
 * the base, and these look up and start those coroutines. AttemptXform switches between robot and
 * car form and sets a short lock after entering robot form, which Update releases. The enum
 * overloads cast to int and forward to the base.
 */
using System.Collections;
using System.Collections.Generic;

public class PlayerStateMachine : StateMachine
{
    public class PlayerStateDef : StateDef
    {
        public EnterStateCallback onEnterStateCallback = null;
        public ExitStateCallback onExitStateCallback = null;
    }

    public delegate IEnumerator EnterStateCallback();
    public delegate IEnumerator ExitStateCallback();

    public Dictionary<int, PlayerStateDef> playerStateDefs;
    public bool debugStateTransitions;
    private bool blockXForm;
    private float blockXFormCurrentTime;
    private float blockXFormTime = 0.7f;

    public void InitStateDefs()
    {
        // Callbacks are bound to the PlayerController on this same GameObject when the table is
        // built.
        PlayerController playerRef = GetComponent<PlayerController>();

        // The two dash delays are read from config only here, and a value of 0 or less becomes
        // 0.001; a config value of 0.3 gives a duration of 0.3.
        playerStateDefs = new Dictionary<int, PlayerStateDef>()
        {
            { 1,          new PlayerStateDef { state = 1,         forbiddenTransitions = 9,             duration = -1 } },
            { 2,          new PlayerStateDef { state = 2,         forbiddenTransitions = 10,            duration = -1 } },
            { 4,          new PlayerStateDef { state = 4,         forbiddenTransitions = 44,            duration = -1,              onEnterStateCallback = playerRef.OnJump } },
            { 8,          new PlayerStateDef { state = 8,                                               duration = -1 } },
            { 16,         new PlayerStateDef { state = 16,        forbiddenTransitions = 520,           duration = -1,              onEnterStateCallback = playerRef.OnAttackRam} },
            { 32,         new PlayerStateDef { state = 32,        forbiddenTransitions = 2158632,       duration = -1,              onEnterStateCallback = playerRef.OnEnterCarForm } },
            { 64,         new PlayerStateDef { state = 64,        forbiddenTransitions = 41032,         duration = -1,              onEnterStateCallback = playerRef.OnEnterRobotForm } },
            { 128,        new PlayerStateDef { state = 128,       forbiddenTransitions = 904,           duration = 0.7f} },
            { 256,        new PlayerStateDef { state = 256,       forbiddenTransitions = 19244,         duration = -1,              onEnterStateCallback = playerRef.OnDash} },
            { 512,        new PlayerStateDef { state = 512,       forbiddenTransitions = 8,             duration = 0.7f,            onEnterStateCallback = playerRef.OnAttackDash, onExitStateCallback = playerRef.OnAttackDashEnd } },
            { 1024,       new PlayerStateDef { state = 1024,      forbiddenTransitions = 1032,          duration = 1f } },
            { 2048,       new PlayerStateDef { state = 2048,      forbiddenTransitions = 2056,          duration = -1,              onEnterStateCallback = playerRef.OnEnterRoadRage } },
            { 4096,       new PlayerStateDef { state = 4096,      forbiddenTransitions = 23048,         duration = -1,              onEnterStateCallback = playerRef.OnAltToMelee} },
            { 8192,       new PlayerStateDef { state = 8192,      forbiddenTransitions = 2105352,       duration = -1,              onEnterStateCallback = playerRef.OnEnterTransforming} },
            { 16384,      new PlayerStateDef { state = 16384,     forbiddenTransitions = 16392,         duration = 0.75f} },
            { 32768,      new PlayerStateDef { state = 32768,                                           duration = -1} },
            { 65536,      new PlayerStateDef { state = 65536,     forbiddenTransitions = 65544,         duration = Singleton<DataModelManager>.Instance.DataModel.Config.DashAttackShootDelay > 0 ? (float)Singleton<DataModelManager>.Instance.DataModel.Config.DashAttackShootDelay : 0.001f} },
            { 131072,     new PlayerStateDef { state = 131072,    forbiddenTransitions = 131080,        duration = Singleton<DataModelManager>.Instance.DataModel.Config.DashShootDelay > 0 ? (float)Singleton<DataModelManager>.Instance.DataModel.Config.DashShootDelay : 0.001f} },
            { 262144,     new PlayerStateDef { state = 262144,    forbiddenTransitions = 300,           duration = -1, onEnterStateCallback = playerRef.EnterShootingState, onExitStateCallback = playerRef.ExitShootingState } },
            { 524288,     new PlayerStateDef { state = 524288,                                          duration = -1, onEnterStateCallback = playerRef.OnAltMeleeAttack} },
            { 1048576,    new PlayerStateDef { state = 1048576,   forbiddenTransitions = 2147483612,    duration = -1, onEnterStateCallback = playerRef.OnAltShootingBegin, onExitStateCallback = playerRef.OnAltShootingEnd } },
            { 2097152,    new PlayerStateDef { state = 2097152,   forbiddenTransitions = 2097152,       duration = -1, onEnterStateCallback = playerRef.OnStationaryStart, onExitStateCallback = playerRef.OnStationaryEnd } }
        };

        // Registered after the table is built because both callbacks index playerStateDefs.
        Init(OnEnterState, OnExitState);
    }

    public void Reset()
    {
        ClearStates((int)PlayerActionState.CarForm);
    }

    public override StateDef getStateDef(int state)
    {
        // Throws KeyNotFoundException for any value that is not a table key, including combined
        // flags.
        return playerStateDefs[state];
    }

    /// <summary>
    /// 528 is 512 | 16, the keys whose entry callbacks are OnAttackDash and OnAttackRam.
    /// </summary>
    public static PlayerActionState PlayerActionState_AllAttacks = (PlayerActionState)528;

    public bool AttemptSetState(PlayerActionState attemptState)
    {
        return AttemptSetState((int)attemptState);
    }

    public void AttemptEndState(PlayerActionState attemptState)
    {
        AttemptEndState((int)attemptState);
    }

    public bool InState(PlayerActionState state)
    {
        return InState((int)state);
    }

    public void OnEnterState(int state)
    {
        // Any state passed in must be a table key or the lookup throws; a state with no callback
        // is skipped.
        if (playerStateDefs[state].onEnterStateCallback != null)
        {
            StartCoroutine(playerStateDefs[state].onEnterStateCallback());
        }
    }

    public void OnExitState(int state)
    {
        if (playerStateDefs[state].onExitStateCallback != null)
        {
            StartCoroutine(playerStateDefs[state].onExitStateCallback());
        }
    }

    public bool AttemptXform(PlayerActionState AttemptForm)
    {
        // Returns true only when a form change happened. The new form is set before the old one is
        // ended, and the old one is ended only if the set succeeded.
        if (InState(PlayerActionState.RobotForm))				// in ROBOT
        {
            if (AttemptForm == PlayerActionState.CarForm || AttemptForm == PlayerActionState.NotSet)
            {
                // While the lock is on, leaving robot form is not attempted here, so a player who
                // just became a robot cannot turn back into a car for blockXFormTime seconds.
                if (!blockXForm)
                {
                    if (AttemptSetState(PlayerActionState.CarForm))
                    {
                        AttemptEndState(PlayerActionState.RobotForm);
                        return true;
                    }
                    return false;
                }
            }
        }

        if (InState(PlayerActionState.CarForm))                // in CAR
        {
            if (AttemptForm == PlayerActionState.RobotForm || AttemptForm == PlayerActionState.NotSet)
            {
                if (AttemptSetState(PlayerActionState.RobotForm))
                {
                    AttemptEndState(PlayerActionState.CarForm);
                    // The lock starts only on a successful change into robot form.
                    BlockXForm();
                    return true;
                }
            }
        }

        return false;
    }

    private void BlockXForm()
    {
        // A call during an existing lock does not restart its timer, so the lock lasts
        // blockXFormTime from its first start.
        if (!blockXForm)
        {
            blockXForm = true;
            blockXFormCurrentTime = 0f;
        }
    }

    public override void Update()
    {
        // The timer grows every frame whether or not the lock is on; with 0.7 and 60 frames per
        // second, the lock lifts about 42 frames after it started.
        blockXFormCurrentTime += UnityEngine.Time.deltaTime;
        if (blockXFormCurrentTime >= blockXFormTime)
        {
            blockXForm = false;
        }

        base.Update();
    }

    public override void DebugLogStates()
    {
        string debugText = string.Empty;

        foreach (PlayerActionState e in System.Enum.GetValues(typeof(PlayerActionState)))
        {
            int test = (int)e;

            // Lists members whose bits are all active and skips 0, which would always match;
            // activeStates 96 lists the members equal to 32 and 64.
            if ((activeStates & test) == test && test != 0)
            {
                if (debugText != string.Empty)
                {
                    debugText = debugText + ", ";
                }
                debugText = debugText + e.ToString();
            }
        }

        UnityEngine.Debug.Log("Player has active states: " + debugText);
    }
}

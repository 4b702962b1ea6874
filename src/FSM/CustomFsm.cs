using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

namespace FSM {
    /// <summary>
    /// Disable the target behaviour.
    /// </summary>
    public class DisableBehaviourState : State {
        public MonoBehaviour target;
        /// <summary>
        /// Runs on every enable, so each entry disables the target again. The target must be
        /// assigned or this throws.
        /// </summary>
        private void OnEnable() {
            target.enabled = false;
        }
    }

    /// <summary>
    /// A state that does nothing by itself.
    /// </summary>
    public class EmptyState : State {
    }

    /// <summary>
    /// Enable the target behaviour.
    /// </summary>
    public class EnableBehaviourState : State {
        public MonoBehaviour target;
        /// <summary>
        /// Runs on every enable, so each entry enables the target again. The target must be
        /// assigned or this throws.
        /// </summary>
        private void OnEnable() {
            target.enabled = true;
        }
    }

    /// <summary>
    /// Fades targetsOut from opaque to transparent and targetsIn from transparent to opaque at the
    /// same time, both over `delay` seconds. Every tween reports to OnDone.
    /// </summary>
    public class CrossFadeWidgetsState : State {

        public List<UIWidget> targetsOut; //can be empty, fade inTargets only
        public List<UIWidget> targetsIn;
        public float delay;

        List<Tweener> tweenersIn = new List<Tweener>();
        List<Tweener> tweenersOut = new List<Tweener>();

        bool done;

        void OnEnable() {

            // Cleared on each entry so that a completion from an earlier visit cannot end this
            // one.
            done = false;

            foreach (UIWidget target in targetsOut) {
                // The object is activated before fading, so a widget left inactive is still
                // visible while it fades.
                target.gameObject.SetActive(true);
                target.enabled = true;

                Color outColor = target.color;
                // HOTween tweens from the current value, so the starting alpha has to be written
                // before the tween is created.
                outColor.a = 1.0f;
                target.color = outColor;

                outColor.a = 0.0f;

                //for exit just fade over the time
                TweenParms wpout = new TweenParms().Prop("color", outColor).OnComplete(OnDone);
                Tweener tout = HOTween.To(target, delay, wpout);
                tweenersOut.Add(tout);

            }

            foreach (UIWidget target in targetsIn) {
                target.gameObject.SetActive(true);
                target.enabled = true;

                Color inColor = target.color;

                inColor.a = 0.0f;
                target.color = inColor;

                inColor.a = 1.0f;

                //for entry just fade over the time
                TweenParms wpin = new TweenParms().Prop("color", inColor).OnComplete(OnDone);
                Tweener tin = HOTween.To(target, delay, wpin);
                tweenersIn.Add(tin);

            }
        }

        /// <summary>
        /// Registered on every tween. With one shared duration they finish together, and repeated
        /// calls only repeat the same work. Outgoing widgets are deactivated once they reach zero
        /// alpha.
        /// </summary>
        void OnDone() {
            foreach (UIWidget target in targetsOut) {
                target.gameObject.SetActive(false);
            }
            done = true;
        }

        public override bool IsDone() {
            return done;
        }

        /// <summary>
        /// Tweens are killed first, because a running tween would otherwise write its own alpha
        /// over the zero set below. This disables the widget components, not their GameObjects.
        /// </summary>
        public void HideAll() {

            foreach (Tweener t in tweenersIn) {
                if (t != null) {
                    t.Kill();
                }
            }

            foreach (Tweener t in tweenersOut) {
                if (t != null) {
                    t.Kill();
                }
            }

            foreach (UIWidget target in targetsOut) {
                Color outColor = target.color;
                outColor.a = 0.0f;
                target.color = outColor;
                target.enabled = false;
            }

            foreach (UIWidget target in targetsIn) {
                Color inColor = target.color;
                inColor.a = 0.0f;
                target.color = inColor;
                target.enabled = false;
            }

        }
    }


    public class EnableGameObjectState : State {
        public GameObject target;
        public bool enable;

        void OnEnable() {
            // Applied on entry only; nothing restores the previous active state on exit.
            target.SetActive(enable);
        }
    }

    /* NOTE
     * HoTween doesn't do the from stuff
     * so the targets are assumed to be the things
     * we're fading in/out
     */
    public class FadeWidgetsState : State {

        public List<UIWidget> targets;
        /// <summary>
        /// A negative startAlpha keeps each widget's current alpha as the start. Zero or above is
        /// written to the widget before the tween.
        /// </summary>
        public float startAlpha;
        public float endAlpha;
        private float curAlpha;
        public float delay;

        bool done;

        void OnEnable() {

            done = false;

            foreach (UIWidget target in targets) {
                // Activated so that fading in an inactive object is visible. A fade to zero leaves
                // the object active.
                target.gameObject.SetActive(true);

                Color outColor = target.color;
                outColor.a = startAlpha;
                if (startAlpha >= 0) {
                    target.color = outColor;
                }
                outColor.a = endAlpha;

                //just fade over the time
                TweenParms wpout = new TweenParms().Prop("color", outColor).OnComplete(OnDone);
                HOTween.To(target, delay, wpout);
            }

        }

        /// <summary>
        /// Samples only the first widget. An empty list leaves curAlpha unchanged.
        /// </summary>
        void Update() {

            //read out the target's alpha
            if (targets.Count > 0) {
                UIWidget w = targets[0];
                Color c = w.color;
                curAlpha = c.a;
            }

        }


        void OnDone() {

            done = true;
        }

        public override bool IsDone() {
            return done;
        }
    }

    /// <summary>
    /// Pauses the game while the state is active.
    /// </summary>
    public class PauseGameState : State {
        void OnEnable() {
            // Pause on enable and Unpause on disable are paired, so the game stays paused exactly
            // while this state is active.
            Singleton<TimeScaler>.Instance.Pause();
        }
        void OnDisable() {
            Singleton<TimeScaler>.Instance.Unpause();
        }
    }

    /// <summary>
    /// State plays the given audioClip through the local AudioSource.
    /// 
    /// The state is considered done when the audioClip has finished playing.
    /// 
    /// </summary>
    public class PlayAudioState : State {
        AudioSource audioSource;
        public AudioClip audioClip;
        
        bool started = false;
        bool done = false;

        void Awake() {
            base.Awake();
            audioSource = GetComponent<AudioSource>();
        }

        void OnEnable() {
            // The started flag stops a re-enable from restarting a clip that is still playing.
            // Without an AudioSource or a clip nothing plays and done stays false, so a
            // StateDoneTransition never fires.
            if (!started) {
                if (audioSource != null && audioClip != null) {
                    started = true;
                    done = false;
                    audioSource.clip = audioClip;
                    audioSource.Play();
                }
            }
        }

        void Update() {
            if (started) {
                // A clip that is stopped or paused by other code also counts as finished. Clearing
                // started lets the next enable play again, and done stays true until then.
                if (!audioSource.isPlaying) {
                    done = true;
                    started = false;
                }
            }
        }

        public override bool IsDone() {
            return done;
        }
    }

    /// <summary>
    /// State that supports Hysteresis on the random selection.
    /// 
    /// Used in conjunction with the weightedTransition as the result after a state is visted is to watse some of the weight in that state.
    /// 
    /// </summary>
    public class RandomHysteresisTransitionState : State {
        protected WeightedTransition[] weightedTransitions;

        private float[] weightsToUse;

        public float dampingFactor = 0.5f;

        public float restoreFactor = 0.5f;

        /// <summary>
        /// Values outside [0,1] are only logged, not corrected. Weights are copied from this
        /// object's WeightedTransition components in GetComponents order.
        /// </summary>
        void Awake() {
            if (dampingFactor < 0.0f || dampingFactor > 1.0f) {
                Debug.LogError("ERROR: damping factor for state " + name + " is out of bounds!");
            }
            if (restoreFactor < 0.0f || restoreFactor > 1.0f) {
                Debug.LogError("ERROR: restore factor for state " + name + " is out of bounds!");
            }
            weightedTransitions = GetComponents<WeightedTransition>();

            weightsToUse = new float[weightedTransitions.Length];

            for (int i = 0; i < weightsToUse.Length; ++i) {
                weightsToUse[i] = weightedTransitions[i].weight;
            }

        }

        /// <summary>
        /// Example: weights 1 and 1 with both factors at 0.5. Picking the first gives 0.5 and 1.
        /// Picking the second next gives 0.75 (0.5 + 0.5*0.5) and 0.5. With no transitions this
        /// returns null.
        /// </summary>
        public override Transition GetFirstReadyTransition() {
            Transition transitionToUse = null;

            float totalWeight = 0.0f;
            for (int i = 0; i < weightsToUse.Length; ++i) {
                totalWeight += weightsToUse[i];
            }

            // If every weight is zero, the first transition is taken, since 0 - 0 <= 0.
            float weight = UnityEngine.Random.Range(0.0f, totalWeight);

            for (int i = 0; i < weightsToUse.Length; ++i) {

                weight -= weightsToUse[i];

                if (weight <= 0.0f) {

                    //reduce the weight of the selected transition
                    weightsToUse[i] *= dampingFactor;

                    //change all the unselected weights to get closer to the original weight
                    RestoreUnselectedTransitions(i);

                    transitionToUse = weightedTransitions[i];
                    break;
                }
            }

            return transitionToUse;
        }


        private void RestoreUnselectedTransitions(int selectedIndex) {
            for (int i = 0; i < weightsToUse.Length; i++) {
                if (i != selectedIndex) {
                    // Moves each unselected weight restoreFactor of the way back toward its
                    // configured value. 1 restores it fully and 0 never does.
                    float delta = weightedTransitions[i].weight - weightsToUse[i];
                    weightsToUse[i] += delta * restoreFactor;
                }
            }
        }
    }


    /// <summary>
    /// State for having a non-deterministic transition between a group of other states.
    /// 
    /// This state transitions *immediatly* to the next state.
    /// 
    /// </summary>
    public class RandomTransitionState : State {
        protected WeightedTransition[] weightedTransitions;

        /// <summary>
        /// Summed once in Awake, so later changes to a WeightedTransition weight do not change the
        /// roll range.
        /// </summary>
        protected float weightBasis;

        void Awake() {

            weightedTransitions = GetComponents<WeightedTransition>();
            weightBasis = 0.0f;
            for (int i = 0; i < weightedTransitions.Length; ++i) {
                weightBasis += weightedTransitions[i].weight;
            }
        }

        public override Transition GetFirstReadyTransition() {
            Transition transitionToUse = null;

            // Example: weights 1 and 3. A roll of 0.5 picks the first and a roll of 2 picks the
            // second.
            float weight = UnityEngine.Random.Range(0.0f, weightBasis);

            for (int i = 0; i < weightedTransitions.Length; ++i) {

                weight -= weightedTransitions[i].weight;
                
                if (weight <= 0.0f) {
                    transitionToUse = weightedTransitions[i];
                    break;
                }
            }

            return transitionToUse;
        }
    }

    public class SendDataMessageState : State, IDataState {
        /// <summary>
        /// Kept across entries. Once anything has been added, later entries send at once with
        /// everything accumulated so far.
        /// </summary>
        Dictionary<string, object> data;
        public GameObject target;
        public string callback;

        bool done = false;

        void OnEnable() {
            done = false;
            // Polls once per frame until data has been added.
            StartCoroutine(WaitForData());
        }

        public override bool IsDone() {
            return done;
        }

        IEnumerator WaitForData() {
            while (data == null) {
                yield return null;
            }
            SendMessage();
        }

        void SendMessage() {
            // The state is done even with no target or callback. DontRequireReceiver means a
            // missing method raises no error.
            if (target != null && callback != null) {
                target.SendMessage(callback, this.data, SendMessageOptions.DontRequireReceiver);
            }
            done = true;
        }

        public void AddData(string key, object value) {
            if(data == null) {
                data = new Dictionary<string, object>();
            }

            // Dictionary.Add throws on a duplicate key, and the same applies to each key in
            // AddDataFromDictionary.
            data.Add(key, value);

        }

        public void AddDataFromDictionary(IDictionary<string, object> dataDict) {
            if(data == null) {
                data = new Dictionary<string, object>();
            }

            foreach(KeyValuePair<string, object> kvp in dataDict) {
                data.Add(kvp.Key, kvp.Value);
            }
        }

        /// <summary>
        /// Returns null for an absent key. Data must have been added first, because the dictionary
        /// is null until then.
        /// </summary>
        public object DataForKey(string key) {
            object ret;

            data.TryGetValue(key, out ret);

            return ret;
        }
    }

    public class SendFSMInterruptState : State {
        public StateMachine target;
        public string interruptMessage;

        public override void OnEnter() {
            target.Interrupt(interruptMessage);
        }

    }

    /// <summary>
    /// State sends a message to a different StateMachine.
    /// </summary>
    public class SendMessageState : State {
        public StateMachine target;
        public string messageName;

        void OnEnable() {
            target.SendFSMMessage(messageName);
        }
    }

    /// <summary>
    /// Sends a raw message to a target object (not a FSM).
    /// </summary>
    public class SendObjectMessageState : State {
        public GameObject target;
        public string message;

        void OnEnable() {
            // Skips an empty message. A target without a matching method logs an error, since a
            // receiver is required here.
            if (target != null && message != string.Empty) {
                target.SendMessage(message);
            }
        }
    }

    /// <summary>
    /// Sets the target game objects active or inactive on entering the state.
    /// </summary>
    public class SetGameObjectsActiveState : State {

        public List<GameObject> objects;
        public bool active;

        void OnEnable() {
            for (int i = 0; i < objects.Count; ++i) {
                objects[i].SetActive(active);
            }
        }
    }

    /// <summary>
    /// Starts another state machine running when entering this state.
    /// </summary>
    public class StartStateMachineState : State {
        public StateMachine stateMachine;
        public State state;

        void OnEnable() {
            // Starts at the given state if one is set, otherwise from the machine's own start. A
            // missing machine is only logged.
            if (stateMachine != null) {
                if (state != null) {
                    stateMachine.StartAtState(state);
                }
                else {
                    stateMachine.StartRunning();
                }
            }
            else {
                Debug.LogError(name + " has not target FSM!");
            }
        }
    }

    /// <summary>
    /// Stops the target StateMachines.
    /// </summary>
    public class StopStateMachineListState : State {
        public List<StateMachine> targets;

        public override void OnEnter() {
            // Every entry must be assigned.
            foreach(StateMachine target in targets) {
                target.StopRunning();
            }
        }
        
    }

    /// <summary>
    /// Stops the target StateMachine.
    /// </summary>
    public class StopStateMachineState : State {
        public StateMachine target;

        public override void OnEnter() {
            if (target != null) {
                target.StopRunning();
            }
            else {
                Debug.LogError(name + " has no target FSM!");
            }
        }
    }

    public class ButtonPressTransition : Transition {

        bool buttonPressed = false;

        /// <summary>
        /// NGUI sends OnClick to this object. The flag is never cleared here, so the transition
        /// stays ready after the first click. It also hides any cross-fade on the same object at
        /// once.
        /// </summary>
        public void OnClick() {
            buttonPressed = true;

            CrossFadeWidgetsState cfw = GetComponent<CrossFadeWidgetsState>();
            if (cfw != null) {
                cfw.HideAll();
            }
        }

        public override bool IsReady() {
            return buttonPressed;
        }

    }

    /// <summary>
    /// A Transition that is always ready and doesn't transition to any thing.
    /// </summary>
    public class DefaultTransition : ImmediateTransition {
    }

    public class ImmediateTransition : Transition {

        /// <summary>
        /// Ready on every check.
        /// </summary>
        public override bool IsReady() {
            return true;
        }
    }

    public class RandomHysteresisTransition : RandomTransition {

        float[] originalWeights;

        public float dampingFactor = 0.5f;

        public float restoreFactor = 0.5f;

        public override bool IsReady() {
            // The baseline is captured on the first check, so weight changes made before then
            // become the originals.
            if (originalWeights == null) {
                originalWeights = (float[])weights.Clone();
            }

            // The base picks stateIndex first, so damping applies to the index just chosen.
            bool ret = base.IsReady();

            //adjust the weights according to the dampening values
            weights[stateIndex] *= dampingFactor;
            // The clamp keeps every weight between 0 and its original. Example: weights 2 and 2
            // with factors of 0.5. Picking 0 gives 1 and 2, because the restore on index 1 is
            // capped at 2.
            weights[stateIndex] = Mathf.Clamp(weights[stateIndex], 0.0f, originalWeights[stateIndex]);

            for (int i = 0; i < weights.Length; ++i) {
                if (i != stateIndex) {
                    float delta = originalWeights[i] - weights[i];
                    weights[i] += delta * restoreFactor;
                    weights[i] = Mathf.Clamp(weights[i], 0.0f, originalWeights[i]);
                }
            }

            return ret;
        }
    }

    public class RandomTransition : Transition {
        public State[] nextStates;

        public float[] weights; //same length as nextStates

        protected int stateIndex;

        /// <summary>
        /// Always returns true, so it fires on the first check. With mismatched lengths no pick is
        /// made and nextState keeps its previous value.
        /// </summary>
        public override bool IsReady() {
            if (nextStates.Length == weights.Length) {
                float range = 0.0f;
                foreach (float w in weights) {
                    range += w;
                }
                float pick = UnityEngine.Random.Range(0.0f, range);
                stateIndex = 0;
                while (stateIndex < nextStates.Length) {
                    nextState = nextStates[stateIndex];
                    pick -= weights[stateIndex];
                    // The test is strict, so a zero-weight entry is never picked. Example: weights
                    // 1, 0, 2 and pick 1.5 gives 0.5, then 0.5, then -1.5, so index 2 is chosen.
                    if (pick < 0.0f) {
                        break;
                    }
                    stateIndex++;
                }
                stateIndex = Mathf.Min(stateIndex, nextStates.Length - 1);
            }

            return true;
        }
    }

    /// <summary>
    /// Transition fires when another state is done.
    /// This can be used to sequence states together that are responsible for exiting themselves when complete.
    /// 
    /// You can have multiple transitions from state A.
    /// One for state B, one for state C.  This will allow you to distinguish which states are done by the transition
    /// By default the state is the Component from which it's attached.
    /// 
    /// Commonly used for scenario:
    ///
    /// A visible -> B hidden -> A invisible
    /// 
    /// Transition on A would be when B is done (B should set itself to done when it is completed.
    /// </summary>
    public class StateDoneTransition : Transition {
        State state;

        /// <summary>
        /// Cached on the first enable and taken from the first State on this GameObject. With no
        /// State the transition is never ready.
        /// </summary>
        public void OnEnable() {
            if (state == null) {
                state = GetComponent<State>();
            }
        }

        public override bool IsReady() {
            if (state != null) {
                return state.IsDone();
            }
            return false;
        }
    }

    public class TiltInputTransition : Transition {

        /// <summary>
        /// At the default of 0 the transition is ready immediately. The count is never reset here.
        /// </summary>
        public int directionChangeTrigger = 0;
        int count = 0;
        float prevTiltValue = 0f;
        float prevDir = 0f;

        float accelTriggerValue = 0.2f;

        void Start() {

        }

        void Update() {
            CheckAccelerometer();
        }

        void CheckAccelerometer() {

            float accelNormalized = Input.acceleration.x;

            // Dividing by 0.2 and then comparing against 0.2 gives a dead zone of |x| < 0.04. For
            // example, x = 0.05 gives 0.25 and counts, while x = 0.03 gives 0.15 and is ignored.
            float currTiltValue = accelNormalized / accelTriggerValue;

            if (Mathf.Abs(currTiltValue) < accelTriggerValue) {
                //just return for now
                return;
            }

            // prevDir starts at 0, so the first tilt outside the dead zone counts as a change.
            // Readings inside the zone leave prevDir alone.
            float dir = accelNormalized > 0.0f ? 1.0f : -1.0f;

            if (dir != prevDir) {
                count++;
            }

            prevDir = dir;
        }



        public override bool IsReady() {
            return count >= directionChangeTrigger;
        }

    }



}

/*
 * Shows one timed step of a cinematic: Play enables the listed behaviours and widgets, optionally
 * fading widget alpha in, and Update counts PlayTime until _duration passes, then reports
 * completion and stops. Fade length is _duration times _relativeFadeDuration, clamped to 0..1 in
 * Awake. With cross-fade allowed, completion is reported when the fade-out window opens and the
 * fade runs during Stop, overlapping whatever plays next; otherwise the fade runs inside the
 * panel's own time and Stop hides the widgets at the end.
 */
namespace UI.Cinematic
{
    using UnityEngine;

    using System.Collections;

    [RequireComponent(typeof(UIPanel))]
    public class CinematicPanel : MonoBehaviour
    {
        [SerializeField]
        protected float _duration;

        [SerializeField]
        protected bool _fadeIn;

        [SerializeField]
        protected bool _fadeOut;

        [SerializeField]
        protected bool _allowCrossFadeOut;

        [SerializeField]
        protected float _relativeFadeDuration;

        [SerializeField]
        protected UIWidget[] _widgets;

        [SerializeField]
        protected MonoBehaviour[] _behaviours;

        private UIPanel _uiPanel;

        private bool _fadingOut;

        public bool IsPlaying { get; protected set; }

        public float PlayTime { get; protected set; }

        public UIPanel UIPanel
        {
            get
            {
                if (_uiPanel == null)
                {
                    _uiPanel = GetComponent<UIPanel>();
                }

                return _uiPanel;
            }
        }

        protected event System.Action<CinematicPanel> OnCompleteCallback;

        /// It plays/starts the cinematic panel.
        /// It waits "duration" amount of time before calling the callback.
        public virtual void Play(bool play, System.Action<CinematicPanel> onComplete)
        {
            // Stopping running coroutines first keeps an earlier fade from writing alpha over the
            // new state.
            StopAllCoroutines();
            _fadingOut = false;
            OnCompleteCallback = onComplete;
            IsPlaying = play;
            PlayTime = 0f;

            if (IsPlaying)
            {
                EnableBehaviours();

                if (_fadeIn)
                {
                    FadeIn();
                }
                else
                {
                    EnableWidgets();
                }
            }
            else
            {
                DisableBehaviours();

                if (_fadeOut && _allowCrossFadeOut)
                {
                    FadeOut();
                }
                else
                {
                    DisableWidgets();
                }
            }
        }

        public void Play(bool play)
        {
            Play(play, null);
        }

        public void Play()
        {
            Play(play: true);
        }

        public void Stop()
        {
            Play(play: false);
        }

        /// <summary>
        /// Clears the callback and hides everything immediately, with no fade and no completion
        /// report.
        /// </summary>
        public void Disable()
        {
            StopAllCoroutines();
            OnCompleteCallback = null;
            IsPlaying = false;
            PlayTime = 0f;

            DisableWidgets();
            DisableBehaviours();
        }

        protected void EnableWidgets(bool enable)
        {
            foreach (var widget in _widgets)
            {
                widget.enabled = enable;
                // Alpha returns to 1 whether enabling or disabling, so a plain enable after a
                // fade-out is fully opaque.
                widget.alpha = 1f;
            }
        }

        protected void DisableWidgets()
        {
            EnableWidgets(false);
        }

        protected void EnableWidgets()
        {
            EnableWidgets(true);
        }

        protected void EnableBehaviours(bool enable)
        {
            foreach (var behaviour in _behaviours)
            {
                behaviour.enabled = enable;
            }
        }

        protected void DisableBehaviours()
        {
            EnableBehaviours(false);
        }

        protected void EnableBehaviours()
        {
            EnableBehaviours(true);
        }

        protected virtual void Update()
        {
            if (IsPlaying)
            {
                PlayTime += Time.deltaTime;

                // Example: _duration 4 and _relativeFadeDuration 0.25 give a 1 second fade window
                // that opens once PlayTime passes 3.
                if (PlayTime > _duration)
                {
                    OnComplete();
                }
                else if (_fadeOut
                        && PlayTime > _duration - (_duration * _relativeFadeDuration))
                {
                    if (_allowCrossFadeOut)
                    {
                        OnComplete();
                    }
                    else if (!_fadingOut)
                    {
                        // _fadingOut keeps the fade-out from restarting each frame; Play clears
                        // it.
                        _fadingOut = true;
                        FadeOut();
                    }
                }
            }
        }

        protected virtual void Awake()
        {
            _relativeFadeDuration = Mathf.Clamp01(_relativeFadeDuration);
        }

        protected virtual void OnComplete()
        {
            // Guarded by IsPlaying so completion fires once; Stop after the callback resets
            // PlayTime and clears the callback.
            if (IsPlaying)
            {
                if (OnCompleteCallback != null)
                {
                    OnCompleteCallback(this);
                }

                Stop();
            }
        }

        private IEnumerator Fade(float from, float to, float duration, System.Action onComplete)
        {
            var lerp = 0f;
            from = Mathf.Clamp01(from);
            to = Mathf.Clamp01(to);

            while (lerp < 1f)
            {
                lerp += Time.deltaTime / duration;
                // Mathf.Lerp clamps its factor, so overshooting 1 on the last frame lands exactly
                // on the target alpha.
                var alpha = Mathf.Lerp(from, to, lerp);

                foreach (var widget in _widgets)
                {
                    widget.alpha = alpha;
                }

                yield return null;
            }

            if (onComplete != null)
            {
                onComplete();
            }
        }

        private void FadeIn()
        {
            EnableWidgets();
            // StartCoroutine runs Fade up to its first yield at once, so the alpha of 1 that
            // EnableWidgets set is replaced in the same frame.
            StartCoroutine(Fade(0f, 1f, _duration * _relativeFadeDuration, null));
        }

        private void FadeOut()
        {
            // DisableWidgets runs when the fade ends, turning the widgets off and restoring alpha
            // 1.
            StartCoroutine(Fade(1f, 0f, _duration * _relativeFadeDuration, DisableWidgets));
        }
    }
}

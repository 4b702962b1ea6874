/*
 * Plays a cinematic made of CinematicPanel components in array order, with optional music and a
 * full-screen background, and lets a click end it early. PlayUntilCompletion is each panel's
 * completion callback: it starts the next panel and advances _index, and after the last one
 * OnComplete runs the caller's callback and stops. OnEnable resets to index -1 and registers for
 * volume changes, so each enable begins at the first panel. LoadAndPlay loads a cinematic by data
 * model id through a PrefabProxy, plays it with PlayCoroutine and destroys it.
 */
namespace UI.Cinematic
{
    using ExtensionMethods;

    using UnityEngine;

    using System.Collections;

    using static Constants;

    public class CinematicController : MonoBehaviour
    {
        /// <summary>
        /// Marks no current panel; with _index at this value Current is null and NextIndex is 0.
        /// </summary>
        private const int NullIndex = -1;

        [SerializeField]
        private bool _playOnEnable;

        [SerializeField]
        private AudioClip _music;

        [SerializeField]
        private Texture2D _background;

        [SerializeField]
        private CinematicPanel[] _panels;

        private int _index;

        private UITexture _backgroundTexture;

        private AudioSource _audio;

        /// <summary>
        /// Gets the AudioSource on this object on first use, adding one if none exists.
        /// </summary>
        private AudioSource Audio
        {
            get
            {
                if (_audio == null)
                {
                    _audio = gameObject.GetComponent<AudioSource>();

                    if (_audio == null)
                    {
                        _audio = gameObject.AddComponent<AudioSource>();
                    }
                }

                return _audio;
            }
        }

        private CinematicPanel Current
        {
            get
            {
                return _panels != null
                    && _panels.Length > 0
                    && _index < _panels.Length
                    && _index != NullIndex
                    ? _panels[_index]
                    : null;
            }
        }

        private CinematicPanel Next
        {
            get
            {
                return NextIndex != NullIndex ? _panels[NextIndex] : null;
            }
        }

        /// <summary>
        /// Example: with three panels, _index -1 gives 0, _index 1 gives 2, and _index 2 gives
        /// NullIndex because 3 is out of range.
        /// </summary>
        private int NextIndex
        {
            get
            {
                var result = Mathf.Clamp(
                        value: _index + 1,
                        min: 0,
                        max: int.MaxValue);

                // Validate
                return _panels != null
                    && _panels.Length > 0
                    && result < _panels.Length
                    ? result
                    : NullIndex;
            }
        }

        public bool IsPlaying { get; private set; }

        /// <summary>
        /// Play assigns it rather than adding, so each Play call replaces it and Stop clears it.
        /// </summary>
        private event System.Action OnCompleteCallback;

        public static IEnumerator LoadAndPlay(PrefabProxy proxy, int id)
        {
            var model = Singleton<DataModelManager>.Instance.DataModel;

            // Validate
            if (model.Cinematics.ContainsKey(id))
            {
                var data = model.Cinematics[id];
                var loadingPopupId = LoadingPopupManager.Show();

                yield return proxy.StartCoroutine(
                        proxy.ChangeAssetCoroutine(
                                data.Asset,
                                model.GetCinematicBundleId(data)));

                LoadingPopupManager.Hide(loadingPopupId);

                // An unknown id or a prefab without this component ends the coroutine without
                // playing.
                var cinematic = proxy.Prefab.GetComponent<CinematicController>();

                // Validate
                if (cinematic != null)
                {
                    // Play
                    yield return cinematic.StartCoroutine(cinematic.PlayCoroutine());

                    // Cleanup
                    Destroy(cinematic.gameObject);
                }
            }
        }

        public void Play(System.Action onComplete)
        {
            Play(play: true, onComplete: onComplete);
        }

        public IEnumerator PlayCoroutine()
        {
            // Play() passes no callback, so completion is seen by polling IsPlaying each frame.
            Play();

            while (IsPlaying)
            {
                yield return null;
            }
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
        /// Hides the background, moves before the first panel and disables every panel without
        /// fades or callbacks.
        /// </summary>
        public void Reset()
        {
            if (_backgroundTexture != null)
            {
                _backgroundTexture.enabled = false;
            }

            _index = NullIndex;

            foreach (var panel in _panels)
            {
                panel.Disable();
            }
        }

        protected void Play(bool play)
        {
            Play(play, null);
        }

        protected virtual void Play(bool play, System.Action onComplete)
        {
            OnCompleteCallback = onComplete;
            IsPlaying = play;

            if (_backgroundTexture != null)
            {
                _backgroundTexture.enabled = IsPlaying;
            }

            if (IsPlaying)
            {
                StartMusic();

                // To start in the middle
                if (Current != null)
                {
                    // Resuming at a current panel plays only that panel, then completes the whole
                    // cinematic without moving on.
                    Current.Play(
                            play: true,
                            onComplete: (panel) =>
                                {
                                    OnComplete();
                                });
                }
                else if (Next != null)
                {
                    // To start from the beginning
                    Next.Play(
                            play: true,
                            onComplete: PlayUntilCompletion);
                    // Next is read before _index advances, so the panel just started becomes
                    // Current.
                    _index = NextIndex;
                }
            }
            else
            {
                StopMusic();

                // Each panel's Stop lets panels set to cross-fade fade out rather than vanish.
                foreach (var panel in _panels)
                {
                    panel.Stop();
                }
            }
        }

        protected virtual void Awake()
        {
            // To avoid click
            var collider = gameObject.AddComponent<BoxCollider>();
            // The 2000 by 2000 collider spans the screen, so clicks land here and reach OnClick
            // instead of objects behind.
            collider.size = new Vector3(
                    x: 2f * 1000,
                    y: 2f * 1000,
                    z: 1f);

            AddBackground();
        }

        protected virtual void OnEnable()
        {
            // Paired with the removal in OnDisable, so the volume manager holds SetVolume only
            // while enabled.
            Singleton<VolumeController>.Instance.RegisterVolumeController(SetVolume);

            Reset();

            if (_playOnEnable)
            {
                Play();
            }
        }

        protected virtual void OnDisable()
        {
            Singleton<VolumeController>.Instance.RemoveVolumeController(SetVolume);
        }

        protected virtual void OnClick()
        {
            if (IsPlaying)
            {
                // Disabling the current panel hides it at once with no fade; Stop clears
                // OnCompleteCallback, so a click skip never runs the caller's callback.
                Current.Disable();
                Stop();
            }
        }

        private void AddBackground()
        {
            if (_background != null)
            {
                // Reuses an existing "Background" child and its components, creating only what is
                // missing.
                var backgroundTransform = transform.FindChild("Background");

                if (backgroundTransform == null)
                {
                    var backgroundObject = new GameObject("Background");

                    backgroundTransform = backgroundObject.transform;
                    backgroundTransform.parent = transform;
                    backgroundTransform.localPosition = Vector3.one;
                    backgroundTransform.localScale = Vector3.one;
                    backgroundTransform.localRotation = Quaternion.identity;
                    backgroundObject.layer = gameObject.layer;
                }

                var panel = backgroundTransform.GetComponent<UIPanel>();

                if (panel == null)
                {
                    panel = backgroundTransform.gameObject.AddComponent<UIPanel>();
                }

                // Set depth to bottom-most panel
                var depth = int.MaxValue;

                foreach (var cinematic in _panels)
                {
                    if (cinematic.UIPanel.depth < depth)
                    {
                        depth = cinematic.UIPanel.depth;
                    }
                }

                // Example: panel depths 5, 3 and 8 give the background depth 2, beneath every
                // panel.
                panel.depth = depth - 1;

                _backgroundTexture = backgroundTransform.GetComponent<UITexture>();

                if (_backgroundTexture == null)
                {
                    _backgroundTexture = backgroundTransform.gameObject.AddComponent<UITexture>();

                    var stretch = backgroundTransform.gameObject.AddComponent<UIStretch>();

                    stretch.style = UIStretch.Style.Both;
                    // Both axes stretch to 1.1 of the target, a 10% overscan, applied only when
                    // the UITexture is newly created.
                    stretch.relativeSize = Vector2.one * 1.1f;
                }

                _backgroundTexture.mainTexture = _background;
            }
        }

        private void OnComplete()
        {
            // The IsPlaying guard makes completion fire at most once; the callback runs before
            // Stop, which would null it.
            if (IsPlaying)
            {
                if (OnCompleteCallback != null)
                {
                    OnCompleteCallback();
                }

                Stop();
            }
        }

        private void PlayUntilCompletion(CinematicPanel completed)
        {
            // To continue until completion
            if (Next != null)
            {
                Next.Play(
                        play: true,
                        onComplete: PlayUntilCompletion);
                _index = NextIndex;
            }
            else
            {
                OnComplete();
            }
        }

        private void StartMusic()
        {
            if (_music != null)
            {
                Audio.clip = _music;
                Audio.Play();
            }
        }

        private void StopMusic()
        {
            if (_music != null)
            {
                Audio.Stop();
            }
        }

        private void SetVolume(float sfxVolume, float musicVolume)
        {
            // This object's AudioSource and NGUI's global sound volume both follow the sfx level.
            Audio.volume = sfxVolume;
            NGUITools.soundVolume = sfxVolume;
        }
    }
}

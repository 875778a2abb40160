/*
 * Drives one level node on the map. It keeps the level's complete state in both the serialized
 * Level data and the reactive LevelModel, and Initialize forwards the model's values to the state
 * listener. Pulse builds a looping scale-and-color sequence once, then restarts or rewinds it on
 * later calls. SetFocus asks MapController to move the map content to the negated local position
 * of the node.
 */
using System.Linq;
using _Main.Scripts.GameState.Interfaces;
using _Main.Scripts.Map;
using DG.Tweening;
using DG.Tweening.Core;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace _Main.Scripts.GameState
{
    public class LevelController : IInitializable
    {
        private readonly LevelModel _levelModel;
        private readonly ICompleteStateChangeListener _completeStateChangeListener;
        private readonly MapController _mapController;
        private readonly Level _leveInfo;
        private readonly LevelInstaller.Settings _settings;
        private Sequence _pulseTweener;

        [Inject]
        public LevelController(LevelModel levelModel, ICompleteStateChangeListener completeStateChangeListener, MapController mapController, Level leveInfo, LevelInstaller.Settings settings)
        {
            _levelModel = levelModel;
            _completeStateChangeListener = completeStateChangeListener;
            _mapController = mapController;
            _leveInfo = leveInfo;
            _settings = settings;
        }

        public Level.LevelCompleteState CompleteState
        {
            get { return _levelModel.LevelCompleteState.Value; }
            set
            {
                // The Level object is written before the reactive value, so anything a subscriber
                // reads from Level already holds the new state.
                _leveInfo.CompleteState = value;
                _levelModel.LevelCompleteState.Value = value;
            }
        }

        public Transform PositionOnMap
        {
            get { return _settings.Transform; }
        }

        public void Initialize()
        {
            // A UniRx ReactiveProperty pushes its current value on subscribe, so the listener
            // styles the node at once and again on each later change.
            _levelModel.LevelCompleteState.Subscribe(_completeStateChangeListener.OnCompleStateChanged);
        }

        public void OnClick()
        {
            // Every level node leads to the same Hospital scene.
            Initiate.Fade("Hospital", Color.black, 1f, 0f, 0f);
        }

        public void Pulse(bool isActive)
        {
            Color pulseColor;
            // The parse fills pulseColor from the RGBA hex literal, and its bool result is not
            // checked.
            ColorUtility.TryParseHtmlString("#74BAFFFF", out pulseColor);
            if (isActive)
            {
                // The sequence is built only on first activation, and SetAutoKill(false) keeps it
                // alive so later activations can Restart it instead of rebuilding it.
                if (_pulseTweener == null)
                {
                    _pulseTweener = DOTween.Sequence();
                    _pulseTweener.Append(_settings.CircleRender.rectTransform.DOScale(new Vector3(1.2f, 1.2f, 1f), 1f));
                    // Inserting at time 0 runs the one-second color tween alongside the one-second
                    // scale tween, and Yoyo with -1 loops plays both forward and back without end.
                    _pulseTweener.Insert(0f, _settings.CircleRender.DOColor(pulseColor, 1f));
                    _pulseTweener.SetLoops(-1, LoopType.Yoyo).SetAutoKill(false);
                }
                else
                {
                    _pulseTweener.Restart(true);
                }
            }
            else
            {
                if (_pulseTweener != null)
                {
                    // Rewind returns the tweened scale and color to their start values and stops
                    // the sequence.
                    _pulseTweener.Rewind();
                }
                // The scale is also reset here directly, which covers the case where the pulse was
                // never built.
                _settings.CircleRender.rectTransform.transform.localScale = Vector3.one;
            }
        }

        public void SetFocus()
        {
            // With no Transform assigned there is nothing to focus on, so the map is left where it
            // is.
            if (_settings.Transform == null)
                return;
            // Example: a node at local (300, -200) moves the content to (-300, 200) over three
            // seconds.
            _mapController.SetFocus(-_settings.Transform.localPosition, 3f);
        }
    }
}

/*
 * Restyles a level node whenever its complete state changes. It tints the circle and ribbon, sets
 * or hides the status icon, and rewires the button to the locked or unlocked popup. Locked uses
 * the locked color and lock sprite, and Completed uses the available color with the completed
 * sprite. Every other state uses the available color and hides the status icon. Each visual is
 * null-checked, so nodes that lack some images still get styled.
 */
using System;
using _Main.Scripts.GameState.Interfaces;
using DG.Tweening;
using UnityEngine;
using Zenject;

namespace _Main.Scripts.GameState
{
    public class LevelStateManager : ICompleteStateChangeListener
    {
        private readonly LevelInstaller.Settings _settings;
        private readonly Settings _colorSettings;
        private readonly ILevelClickHandler _levelClickHandler;

        [Inject]
        public LevelStateManager(LevelInstaller.Settings settings, Settings colorSettings, ILevelClickHandler levelClickHandler)
        {
            _settings = settings;
            _colorSettings = colorSettings;
            _levelClickHandler = levelClickHandler;
        }

        public void OnCompleStateChanged(Level.LevelCompleteState levelCompleteState)
        {
            if (_settings.Button != null)
            {
                // Removing the runtime listeners first leaves exactly one click handler, even
                // after many state changes; without it, each change would add another popup
                // handler.
                _settings.Button.onClick.RemoveAllListeners();
            }
            switch (levelCompleteState)
            {
                case Level.LevelCompleteState.Locked:
                    if (_settings.CircleRender != null)
                    {
                        _settings.CircleRender.enabled = true;
                        // DOColor fades from the current color over TransitionDuration seconds, so
                        // state changes animate instead of snapping.
                        _settings.CircleRender.DOColor(_colorSettings.LockedStateColor, _colorSettings.TransitionDuration);
                    }

                    if (_settings.CircleStatus != null)
                    {
                        // The status image is re-enabled here because the default branch may have
                        // hidden it.
                        _settings.CircleStatus.enabled = true;
                        _settings.CircleStatus.sprite = _colorSettings.LockSprite;
                    }

                    if (_settings.RibbonRenderer != null)
                    {
                        _settings.RibbonRenderer.enabled = true;
                        _settings.RibbonRenderer.DOColor(_colorSettings.LockedStateColor, _colorSettings.TransitionDuration);

                    }

                    if (_settings.Button != null)
                    {
                    // Locked nodes get only the locked popup, which has no Start button.
                    _settings.Button.onClick.AddListener(_levelClickHandler.OnLockedClicked);
                    }
                    break;

                // Completed nodes look like available ones but show the completed sprite and still
                // open the Start popup, so finished levels can be entered again.
                case Level.LevelCompleteState.Completed:
                    if (_settings.CircleRender != null)
                    {
                        _settings.CircleRender.enabled = true;
                        _settings.CircleRender.DOColor(_colorSettings.AvailableStateColor, _colorSettings.TransitionDuration);
                    }

                    if (_settings.CircleStatus != null)
                    {
                        _settings.CircleStatus.enabled = true;
                        _settings.CircleStatus.sprite = _colorSettings.CompletedSprite;

                    }

                    if (_settings.RibbonRenderer != null)
                    {
                        _settings.RibbonRenderer.enabled = true;
                        _settings.RibbonRenderer.DOColor(_colorSettings.AvailableStateColor, _colorSettings.TransitionDuration);
                    }

                    if (_settings.Button != null)
                    {
                        _settings.Button.onClick.AddListener(_levelClickHandler.OnUnlockedClicked);
                    }
                    break;

                // Covers every remaining state, including Available and Visited.
                default:
                    if (_settings.CircleRender != null)
                    {
                        _settings.CircleRender.enabled = true;
                        _settings.CircleRender.DOColor(_colorSettings.AvailableStateColor, _colorSettings.TransitionDuration);
                    }
                    if (_settings.CircleStatus != null)
                    {
                        // Nodes in these states show no status icon.
                        _settings.CircleStatus.enabled = false;
                    }
                    if (_settings.RibbonRenderer != null)
                    {
                        _settings.RibbonRenderer.enabled = true;
                        _settings.RibbonRenderer.DOColor(_colorSettings.AvailableStateColor, _colorSettings.TransitionDuration);
                    }

                    if (_settings.Button != null)
                    {
                        _settings.Button.onClick.AddListener(_levelClickHandler.OnUnlockedClicked);
                    }
                    break;
            }
        }

        [Serializable]
        public class Settings
        {
            [SerializeField] private Color _lockedStateColor;
            [SerializeField] private Color _availableStateColor;
            [SerializeField] private Sprite _lockSprite;
            [SerializeField] private Sprite _completedSprite;

            /// <summary>
            /// Length in seconds of each color fade; it is 1 unless set in the inspector.
            /// </summary>
            [SerializeField] private float _transitionDuration = 1f;

            public Color LockedStateColor
            {
                get { return _lockedStateColor; }
            }

            public Color AvailableStateColor
            {
                get { return _availableStateColor; }
            }

            public float TransitionDuration
            {
                get { return _transitionDuration; }
            }

            public Sprite LockSprite
            {
                get { return _lockSprite; }
            }

            public Sprite CompletedSprite
            {
                get { return _completedSprite; }
            }
        }
    }
}

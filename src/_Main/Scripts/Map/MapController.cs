/*
 * Connects the map scroll view to the game state. Initialize forwards every CurrentGameState value
 * to the state listener. SetFocus tweens the scroll content to a given anchored position.
 */
using System;
using _Main.Scripts.GameState;
using _Main.Scripts.Map.Interfaces;
using DG.Tweening;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace _Main.Scripts.Map
{
    public class MapController : IInitializable
    {
        private readonly IGameStateListener _gameStateListener;
        private readonly GameStateManager _gameStateManager;
        private readonly ScrollRect _scrollRect;

        [Inject]
        public MapController(IGameStateListener gameStateListener, GameStateManager gameStateManager, ScrollRect scrollRect)
        {
            _gameStateListener = gameStateListener;
            _gameStateManager = gameStateManager;
            _scrollRect = scrollRect;
        }

        public void Initialize()
        {
            // AddTo disposes the subscription when the ScrollRect's GameObject is destroyed, so no
            // callback runs against a destroyed map.
            _gameStateManager.CurrentGameState.Subscribe(_gameStateListener.OnGameStateChange).AddTo(_scrollRect);
        }

        public void SetFocus(Vector3 position, float duration)
        {
            // Scrolling is switched off during the tween so user drag or inertia cannot fight the
            // animation, and it is switched back on only when the tween completes.
            _scrollRect.enabled = false;
            _scrollRect.content.DOAnchorPos(position, duration).OnComplete(() =>
            {
                _scrollRect.enabled = true;
            });
        }
    }
}

/*
 * Reacts to each game state on the map. It first copies every level's complete state into the
 * level views, then plays the cloud reveal and picks one of three flows. On first play it shows a
 * welcome popup, clears the first-play flag and saves. On the first state where all levels are
 * completed, it shows a finish popup, sets the completed flag and saves. Otherwise it only zooms
 * and focuses. Focusing clears every level's pulse and focuses the first Available or Visited
 * level in list order.
 */
using System.Collections.Generic;
using System.Linq;
using _Main.Scripts.GameState;
using _Main.Scripts.GameState.Interfaces;
using _Main.Scripts.Map.Interfaces;
using _Main.Scripts.Settings;
using DoozyUI;
using UnityEngine.Events;
using Zenject;

namespace _Main.Scripts.Map
{
    public class MapGameStateListener : IInitializable, IGameStateListener
    {
        private readonly List<ILevel> _levels;
        private readonly GameStateManager _gameStateManager;
        private readonly IMapAnimation _mapAnimationController;
        private readonly MusicManager _musicManager;

        [Inject]
        public MapGameStateListener(List<ILevel> levels, GameStateManager gameStateManager, IMapAnimation mapAnimationController, MusicManager musicManager)
        {
            _levels = levels;
            _gameStateManager = gameStateManager;
            _mapAnimationController = mapAnimationController;
            _musicManager = musicManager;
        }

        private void OnPopupButtonClick()
        {
            UIManager.HideUiElement("WelcomeToHeartlandPopup");
        }

        public void OnGameStateChange(GameState.GameState gameState)
        {
            // A null state is ignored entirely, with no view update or animation.
            if (gameState == null)
                return;
            UpdateViews(gameState);
            if (gameState.FirstPlay)
            {
                _mapAnimationController.HideClouds(() =>
                {
                    UIManager.ShowNotification("WelcomeToHeartlandPopup", -1f, false,  new[] {"Back"}, new UnityAction[] {OnPopupButtonClick},
                        () =>
                        {
                            SetFocus();
                            _mapAnimationController.ZoomMap(() => { });
                        });
                });
                // The flag is cleared and saved right away, before the clouds finish, so the
                // welcome flow plays only once even if the scene is left early.
                _gameStateManager.CurrentGameState.Value.FirstPlay = false;
                _gameStateManager.Save();
            }
            else if (gameState.Levels.TrueForAll(x => x.CompleteState == Level.LevelCompleteState.Completed) &&
                     !gameState.IsCompleted)
            {
                // Reached only when every level is Completed and the completion flag is unset.
                // TrueForAll is also true for an empty list.
                _mapAnimationController.HideClouds(() =>
                {
                    UIManager.ShowNotification("FinishGameHeartlandPopup",
                        -1f, false, new[] { "Back" }, new UnityAction[] { OnPopupButtonClick },
                        () =>
                        {
                            SetFocus();
                            _mapAnimationController.ZoomMap(() => { });
                        });
                });
                // Setting IsCompleted and saving makes the finish popup appear once.
                _gameStateManager.CurrentGameState.Value.IsCompleted = true;
                _gameStateManager.Save();
            }
            else
            {
                _mapAnimationController.HideClouds(() =>
                {
                    // Zoom starts before focus here, and the scale and position tweens then run
                    // together.
                    _mapAnimationController.ZoomMap(() => { });
                    SetFocus();
                });
            }
        }

        private void UpdateViews(GameState.GameState gameState)
        {
            // The state must list as many levels as the map has views, or the assert fails.
            ModestTree.Assert.IsEqual(gameState.Levels.Count, _levels.Count);

            for (int i = 0; i < _levels.Count; i++)
            {
                var level = _levels[i];
                // Levels are matched by Id rather than by index, so their order may differ; a view
                // whose id is missing from the state is set to Locked.
                var searchedLevel = gameState.Levels.FirstOrDefault(x => x.Id == level.Id);
                level.SetCompleteState(searchedLevel != null ? searchedLevel.CompleteState : Level.LevelCompleteState.Locked);
            }
        }

        private void SetFocus()
        {
            foreach (var level in _levels)
            {
                level.Clear();
            }

            // This reads LevelInfo, which the LevelController setter updated during UpdateViews,
            // so the choice reflects the state just applied.
            var firstAvailableLevel = _levels.FirstOrDefault(x =>
                x.LevelInfo.CompleteState == Level.LevelCompleteState.Available ||
                x.LevelInfo.CompleteState == Level.LevelCompleteState.Visited);

            if (firstAvailableLevel != null)
            {
                firstAvailableLevel.SetFocus();
            }
        }

        public void Initialize()
        {
            // Reload receives the map's bound level list, while OnGameStateChange is driven by
            // MapController's subscription to CurrentGameState.
            _gameStateManager.Reload(_levels);
        }
    }
}

/*
 * Runs a timed defend level. StartQuest sets the timer to the quest duration, passes the
 * sub-events to the event timer and starts counting, and the quest completes when the timer runs
 * out. Completion and failure both pause the game, stop enemy spawning and show a popup; failure
 * can also come through the completion signal carrying false. _isFinished makes whichever outcome
 * comes first win. Completion also unlocks the next level and saves the game state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using _Main.Scripts.GameState;
using Enemy.Interfaces;
using Misc.Timer;
using Misc.Timer.EventTimer;
using Misc.Timer.Interfaces;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using Zenject;

namespace _Main.Scripts.Quests
{
    public class DefendQuest : IBuildingDefendQuest
    {
        private readonly ITimer _timer;
        private readonly ResetGameSignal _resetGameSignal;
        private readonly GameStateManager _gameStateManager;
        private readonly int _levelId;
        private readonly Game.EnemySpawnersComposite _enemySpawnersComposite;
        private readonly float _questDuration;
        private readonly IEventTimer _eventTimer;
        private readonly List<SubQuest.ITimeEvent> _questEvents;
        private readonly PauseGameSignal _pauseGameSignal;
        private readonly global::Enemy.EnemyManagerFacade _oxygenEnemyManager;
        /// <summary>
        /// Set on completion or failure so that later calls to either are ignored; cleared when the
        /// quest starts or is retried.
        /// </summary>
        private bool _isFinished;

        [Inject]
        public DefendQuest(ITimer timer, ResetGameSignal resetGameSignal, GameStateManager gameStateManager, int levelId,
            Game.EnemySpawnersComposite enemySpawnersComposite, float questDuration, IEventTimer eventTimer, List<SubQuest.ITimeEvent> questEvents, PauseGameSignal pauseGameSignal)
        {
            _timer = timer;
            _resetGameSignal = resetGameSignal;
            _gameStateManager = gameStateManager;
            _levelId = levelId;
            _enemySpawnersComposite = enemySpawnersComposite;
            _questDuration = questDuration;
            _eventTimer = eventTimer;
            _questEvents = questEvents;
            _pauseGameSignal = pauseGameSignal;
        }

        public void StartQuest()
        {
            _isFinished = false;
            
            _timer.Init(_questDuration);
            InitSubquests();
            _timer.StartTimer();
            // The subscription made here keeps working after RetryQuest, because TimerModel reuses
            // the same finish stream across Restart.
            _timer.OnTimeElapsed.Subscribe(_ => { OnQuestCompleted(); });
        }

        private void InitSubquests()
        {
            _eventTimer.Init(_questEvents.ToArray(), _questDuration);
        }

        private void OnQuestCompleted()
        {
            // Stops a second completion, for example the timer running out after a failure, from
            // repeating the pause, save and popup.
            if (_isFinished) return;
            _pauseGameSignal.Fire();
            _enemySpawnersComposite.StopSpawning();
            _isFinished = true;
            // Without a loaded game state no progress is recorded, but the popup is still shown.
            if (_gameStateManager.CurrentGameState.Value != null)
            {
                // Example: with _levelId 3, level 3 becomes Completed and level 4, if it exists,
                // becomes Available; for the last level nothing is unlocked but the state is still
                // saved.
                var level =
                    _gameStateManager.CurrentGameState.Value.Levels.FirstOrDefault(x => x.Id == _levelId);

                if (level != null) level.CompleteState = Level.LevelCompleteState.Completed;
                
                var nextLevel =
                    _gameStateManager.CurrentGameState.Value.Levels.FirstOrDefault(x => x.Id == _levelId + 1);
                if (nextLevel != null) nextLevel.CompleteState = Level.LevelCompleteState.Available;
                _gameStateManager.Save();
            }

            // Button labels and actions are paired by position, so Back calls OnBackToMapClicked.
            DoozyUI.UIManager.ShowNotification("ObjectiveCompletedPopup", -1f, false,
                new[] {"Back"}, new UnityAction[] {OnBackToMapClicked}, null);
        }

        private void OnBackToMapClicked()
        {
            // Time scale is set back to 1 before leaving, whatever it was left at during the
            // quest.
            Time.timeScale = 1;
            Initiate.Fade("Map", Color.white, 1, 0);
        }

        public void RetryQuest()
        {
            _isFinished = false;
            
            // Restart reinitializes the timer with its stored duration and starts it, and the
            // sub-events are then handed over again.
            _timer.Restart();
            InitSubquests();
        }

        /// <summary>
        /// Handles QuestCompletionSignal: true completes the quest, false fails it.
        /// </summary>
        public void OnCompletion(Misc.Ref<bool> isCompleted)
        {
            if (isCompleted)
            {
                OnQuestCompleted();
            }
            else
            {
                FailQuest();
            }
        }

        public void FailQuest()
        {
            if (_isFinished) return;
            _isFinished = true;
            _pauseGameSignal.Fire();
            _enemySpawnersComposite.StopSpawning();
            // Paired by position, Exit returns to the map and Again calls OnAgainClicked.
            DoozyUI.UIManager.ShowNotification("ObjectiveFailedPopup", -1f, false,
                new[] {"Exit", "Again"}, new UnityAction[] {OnBackToMapClicked, OnAgainClicked}, null);
        }

        /// <summary>
        /// Stops spawning, fires ResetGameSignal and hides the failure popup; it does not call
        /// RetryQuest itself.
        /// </summary>
        public void OnAgainClicked()
        {
            _enemySpawnersComposite.StopSpawning();
            _resetGameSignal.Fire();
            DoozyUI.UIManager.HideUiElement("ObjectiveFailedPopup");
        }

        #region signals

        /// <summary>
        /// A parameterless signal, fired by OnAgainClicked.
        /// </summary>
        public class ResetGameSignal : Signal<ResetGameSignal>
        {
        }

        /// <summary>
        /// Carries whether the quest succeeded; DefendQuestInstaller routes it to OnCompletion.
        /// </summary>
        public class QuestCompletionSignal : Signal<Misc.Ref<bool>, QuestCompletionSignal>
        {
            
        }

        #endregion
    }
}

/*
 * Reacts to each kill-count value by asking the difficulty manager to recompute difficulty. It
 * passes the count together with bounds taken from the time span manager's starting span: half of
 * it as the minimum and all of it as the maximum. Example: a start span of 4 gives bounds 2 and 4.
 */
using Enemy;
using Enemy.Interfaces;
using Game;
using Game.Interfaces;
using UnityEngine;
using Zenject;

namespace Enemy
{
    public class EnemyKillListener : IEnemyKilledListener
    {
        private readonly IDifficultyManager _difficultyManager;
        private readonly ITimeSpanManager _timeSpanManager;

        [Inject]
        public EnemyKillListener(IDifficultyManager difficultyManager, ITimeSpanManager timeSpanManager)
        {
            _difficultyManager = difficultyManager;
            _timeSpanManager = timeSpanManager;
        }

        public void OnEnemyKilled(int numberOfAlreadyKilled)
        {
            _difficultyManager.IncreaseDifficulty(numberOfAlreadyKilled, _timeSpanManager.StartTimeSpan * 0.5f,
                _timeSpanManager.StartTimeSpan);
        }
    }
}

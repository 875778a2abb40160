/*
 * Shortens the time span as kills grow, using span = max(min, max − floor(ln current)), and only
 * for positive counts. Example: with max 4 and min 2, 10 kills give ln 2.30, floor 2, span 2; 1
 * kill gives ln 0, span 4.
 */
using Enemy.GoodEnemy;
using Game.Interfaces;
using UnityEngine;
using Zenject;

namespace Game
{
    public class IncreaseDifficultyWithKills : IDifficultyManager
    {
        private readonly ITimeSpanManager _timeSpanManager;

        [Inject]
        public IncreaseDifficultyWithKills(ITimeSpanManager timeSpanManager)
        {
            _timeSpanManager = timeSpanManager;
        }
        
        public void IncreaseDifficulty(float current, float min, float max)
        {
            if (current > 0)
                _timeSpanManager.TimeSpan = Mathf.Max(min, max - Mathf.Floor(Mathf.Log(current)));
        }

        public void DecreaseDifficulty(float current, float min, float max)
        {
        }
    }
}

/*
 * Owns the kill counter: NumberOfKills reads and writes the shared model's reactive count, and
 * Initialize subscribes every injected kill listener to it. Because the subscription delivers the
 * current value, each listener is called once at startup with 0. After that it is called on each
 * distinct new count.
 */
using System.Collections.Generic;
using Game.Interfaces;
using UniRx;
using UnityEngine;
using Zenject;

namespace Enemy
{
    public class EnemyManager : IInitializable
    {
        private readonly EnemyManagerModel _enemyManagerModel;
        private readonly List<IEnemyKilledListener> _enemyKilledListener;

        [Inject]
        public EnemyManager(EnemyManagerModel enemyManagerModel, List<IEnemyKilledListener> enemyKilledListener)
        {
            _enemyManagerModel = enemyManagerModel;
            _enemyKilledListener = enemyKilledListener;
        }

        public int NumberOfKills
        {
            get { return _enemyManagerModel.NumberOfKilledEnemies.Value; }
            set { _enemyManagerModel.NumberOfKilledEnemies.Value = value; }
        }

        public void Initialize()
        {
            foreach (var enemyKilledListener in _enemyKilledListener)
            {
                _enemyManagerModel.NumberOfKilledEnemies.Subscribe
                    (enemyKilledListener.OnEnemyKilled);
            }
        }
    }
}

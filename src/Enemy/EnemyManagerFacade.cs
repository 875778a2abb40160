/*
 * Gives the scene a MonoBehaviour entry point to spawning and to the kill count. Start and stop
 * calls go to the injected spawner, and NumberOfKills reads and writes the enemy manager's count.
 * Reset sets the count to 0, which reaches the kill listeners as a new value only if the count was
 * nonzero.
 */
using Game.Building;
using Game.Interfaces;
using UnityEngine;
using Zenject;

namespace Enemy
{
    public class EnemyManagerFacade : MonoBehaviour, IEnemySpawner
    {
        private IEnemySpawner _enemySpawner;
        private EnemyManager _enemyManager;

        [Inject]
        public void Construct(IEnemySpawner enemySpawner, EnemyManager enemyManager)
        {
            _enemySpawner = enemySpawner;
            _enemyManager = enemyManager;
        }

        public void StartSpawning(BuildingFacade buildingFacade)
        {
            _enemySpawner.StartSpawning(buildingFacade);
        }

        public void StopSpawning()
        {
            _enemySpawner.StopSpawning();
        }

        public int NumberOfKills
        {
            get { return _enemyManager.NumberOfKills; }
            set { _enemyManager.NumberOfKills = value; }
        }
        public void Reset()
        {
            NumberOfKills = 0;
        }
    }
}

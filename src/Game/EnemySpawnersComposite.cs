/*
 * Presents all injected enemy manager facades as one spawner. Start, stop and reset are passed to
 * each facade in list order, and every facade gets the same building when spawning starts. With an
 * empty list, every call does nothing.
 */
using System.Collections.Generic;
using Enemy;
using Game.Building;
using Game.Interfaces;
using Zenject;

namespace Game
{
    public class EnemySpawnersComposite : IEnemySpawner
    {
        private readonly List<EnemyManagerFacade> _enemyManagers;

        [Inject]
        public EnemySpawnersComposite(List<EnemyManagerFacade> enemyManagerFacades)
        {
            _enemyManagers = enemyManagerFacades;
        }

        public void StartSpawning(BuildingFacade buildingFacade)
        {
            foreach (var enemySpawner in _enemyManagers)
                enemySpawner.StartSpawning(buildingFacade);
        }

        public void StopSpawning()
        {
            foreach (var enemySpawner in _enemyManagers)
                enemySpawner.StopSpawning();
        }

        public void Reset()
        {
            foreach (var enemySpawner in _enemyManagers)
                enemySpawner.Reset();
        }
    }
}

/*
 * Pooled spawner for ExplodableEnemyFacade enemies, adding nothing to PooledEnemySpawner beyond
 * the injection setup.
 */
using CaptainStent;
using Effects;
using Enemy.JunkFoodEnemy;
using Game.Building;
using Zenject;

namespace Game
{
    public class JunkFoodEnemySpawner : PooledEnemySpawner<ExplodableEnemyFacade, ExplodableEnemyFacade.Pool>
    {
        /// <summary>
        /// Both punch pools have the same type, so the Id on each parameter selects which binding
        /// Zenject injects; swapping the ids would swap the pools handed to spawned enemies.
        /// </summary>
        [Inject]
        public JunkFoodEnemySpawner(ExplodableEnemyFacade.Pool pool,
                                    [Inject(Id = typeof(CaptainStentFacade))] Punch.Pool captainStentPunchPool,
                                    [Inject(Id = typeof(BuildingFacade))] Punch.Pool buildingPunchPool,
                                    float startTimeSpan)
            : base(pool, captainStentPunchPool, buildingPunchPool, startTimeSpan)
        {
        }
    }
}

/*
 * Pooled spawner for BasicEnemyFacade enemies, with the punch pools chosen by Zenject ids.
 */
using CaptainStent;
using Effects;
using Enemy.GoodEnemy;
using Game.Building;
using Zenject;

namespace Game
{
    public class OxygenEnemySpawner : PooledEnemySpawner<BasicEnemyFacade, BasicEnemyFacade.Pool>
    {
        [Inject]
        public OxygenEnemySpawner(BasicEnemyFacade.Pool pool,
                                  [Inject(Id = typeof(CaptainStentFacade))] Punch.Pool captainStentPunchPool,
                                  [Inject(Id = typeof(BuildingFacade))] Punch.Pool buildingPunchPool,
                                  float startTimeSpan)
            : base(pool, captainStentPunchPool, buildingPunchPool, startTimeSpan)
        {
        }
    }
}

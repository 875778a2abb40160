/*
 * Returns one explodable enemy to its pool. It holds the facade from its own container and the
 * shared pool, and Despawn hands that facade back to the pool.
 */
using Enemy.Interfaces;
using Zenject;

namespace Enemy.JunkFoodEnemy
{
    public class ExplodableEnemyDespawner: IDespawnable
    {
        private readonly ExplodableEnemyFacade.Pool _pool;
        private readonly ExplodableEnemyFacade _basicEnemyFacade;

        [Inject]
        public ExplodableEnemyDespawner(ExplodableEnemyFacade basicEnemyFacade,
          ExplodableEnemyFacade.Pool pool)
        {
            _basicEnemyFacade = basicEnemyFacade;
            _pool = pool;
        }

        public void Despawn()
        {
            _pool.Despawn(_basicEnemyFacade);
        }
    }
}

/*
 * Returns this enemy's CigaretteEnemyFacade to the cigarette pool when Despawn is called. Each
 * cigarette enemy's state installer binds it as the IDespawnable, and the facade is resolved from
 * the same container.
 */
using Enemy.CigaretteEnemy;
using Enemy.Interfaces;
using Zenject;

namespace _Main.Scripts.Enemy.CigaretteEnemy
{
    public class CigaretteDespawner : IDespawnable
    {
        private readonly CigaretteEnemyFacade.Pool _pool;
        private readonly CigaretteEnemyFacade _cigaretteEnemyFacade;

        [Inject]
        public CigaretteDespawner(CigaretteEnemyFacade.Pool pool, CigaretteEnemyFacade cigaretteEnemyFacade)
        {
            _pool = pool;
            _cigaretteEnemyFacade = cigaretteEnemyFacade;
        }

        public void Despawn()
        {
            _pool.Despawn(_cigaretteEnemyFacade);
        }
    }
}

/*
 * Returns this enemy's CigarEnemyFacade to the cigar pool. It is bound as the IDespawnable in each
 * cigar enemy's container, so other code can remove the enemy without holding the pool.
 */
using Enemy.Interfaces;
using Misc;
using Zenject;

namespace Enemy.CigarEnemy
{
	public class CigarDespawner : IDespawnable
	{
		private readonly CigarEnemyFacade.Pool _pool;
		private readonly CigarEnemyFacade _cigarEnemyFacade;

		[Inject]
		public CigarDespawner(CigarEnemyFacade.Pool pool, CigarEnemyFacade cigarEnemyFacade)
		{
			_pool = pool;
			_cigarEnemyFacade = cigarEnemyFacade;
		}

		public void Despawn()
		{
			_pool.Despawn(_cigarEnemyFacade);
		}
	}
}

/*
 * Receives health-change and death notifications for a cigar enemy through IHealthMonitor, and
 * holds the enemy's state manager passed in by the container.
 */
using Game.Building.Interfaces;

namespace Enemy.CigarEnemy
{
	public class EnemyHealthMonitor : IHealthMonitor
	{
		private readonly StateManager _stateManager;

		public EnemyHealthMonitor(StateManager stateManager)
		{
			_stateManager = stateManager;
		}

		public void OnHealthChange(int currentHealthValue, int previousValue)
		{
			if (previousValue > currentHealthValue)
			{
			}
		}

		public void OnDeath(int currentHealthValue)
		{
			
		}
	}
}

/*
 * Attack state for cigar enemies, which take several stent hits. Each stent collision removes one
 * health point and spawns a 0.4 s punch effect at the first contact point.
 */
using CaptainStent;
using Enemy.CigarEnemy;
using Enemy.Installers;
using Enemy.States;
using Game.Building;
using UnityEngine;
using Zenject;

namespace Enemy.CigarEnemy.States
{
	public class CigarAttackingState : EnemyAttackState
	{
		private readonly HealthController _healthController;

		[Inject]
		public CigarAttackingState(EnemyController enemyController, AbstractEnemyAttackState.Settings settings,
			EnemyDeadState.Settings deadStateSettings, StateManager stateManager,
			EnemyInstaller.Settings enemySettings, HealthController healthController) : base(enemyController,
			settings, deadStateSettings, stateManager, enemySettings)
		{
			_healthController = healthController;
		}
		
		public override void OnStentCollision(Collision2D collision)
		{
			_healthController.HealthPoints--;
			_enemyController.StentCollisionsPool.Spawn(collision.contacts[0].point, 0.4f);

			// Example: with 2 health points, the first hit leaves 1 and switches to state 4. The
			// second hit leaves 0 and switches to Dead, passing the contact point as the state
			// argument.
			if (_healthController.HealthPoints > 0)
			{
				StateManager.ChangeState(4);
			}
			else
			{
				StateManager.ChangeState((int)EnemyStates.Dead, new object[] {collision.contacts[0].point});
			}
		}
	}
}

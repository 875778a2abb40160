/*
 * Cigar enemy: a cigarette enemy with health added. Its pool follows the cigarette lifecycle and
 * also resets health on every reuse. Smoke is enabled five Update frames after reinitialization
 * and switched off on despawn, and fragments are set up both when an item is first created and on
 * each spawn.
 */
using Effects;
using Enemy.CigarEnemy.States;
using Enemy.CigaretteEnemy;
using Enemy.CigaretteEnemy.Interfaces;
using Game.Building;
using UniRx;
using UnityEngine;
using Zenject;

namespace Enemy.CigarEnemy
{
	public class CigarEnemyFacade : CigaretteEnemyFacade
	{
		private HealthController _healthController;

		[Inject]
		public void Construct(EnemyController enemyController, StateManager stateManager,
			ISmokeController smokeController, IFragmentsManager fragmentsManager, HealthController healthController)
		{
			// The base Construct stores the smoke controller and passes the controller, state
			// manager and fragments manager further up.
			base.Construct(enemyController, stateManager, smokeController, fragmentsManager);
			_healthController = healthController;
		}

		public new class Pool : Pool<CigarEnemyFacade>
		{
			protected override void Reinitialize(Vector3 startPosition, BuildingFacade buildingFacade,
				Punch.Pool stentCollisionEffect, Punch.Pool buildingCollisionEffect, CigarEnemyFacade item)
			{
				base.Reinitialize(startPosition, buildingFacade, stentCollisionEffect, buildingCollisionEffect, item);
				
				// Health is reset after the base reinitialization, so a reused cigar does not keep
				// the health it had in its previous life.
				item._healthController.Reset();
				
				Observable.TimerFrame(5, FrameCountType.Update).Subscribe(_ => item._smokeController.EnableSmoke(true));
				
			}

			protected override void OnDespawned(CigarEnemyFacade item)
			{
				item._smokeController.EnableSmoke(false);
				base.OnDespawned(item);
			}

			protected override void OnSpawned(CigarEnemyFacade item)
			{
				item._fragmentsManager.SetupFragments();
				base.OnSpawned(item);
			}

			protected override void OnCreated(CigarEnemyFacade item)
			{
				item._fragmentsManager.SetupFragments();
				base.OnCreated(item);
			}
		}
	}
}

/*
 * Registers a cigar enemy's five states, including the cigar-specific attacking and hit states,
 * and binds its facade, health monitor and despawner.
 */
using Enemy.CigarEnemy.States;
using Enemy.Interfaces;
using Enemy.States;
using UnityEngine;
using Zenject;

namespace Enemy.CigarEnemy
{
	public class CigarEnemyStateInstaller : MonoInstaller
	{
		public override void InstallBindings()
		{
			Container.Bind<IState>().To<CigarAttackingState>().AsSingle();
			Container.Bind<IState>().To<EnemyDeadState>().AsSingle();
			Container.Bind<IState>().To<EnemyCaptureState>().AsSingle();
			Container.Bind<IState>().To<EnemyIdleState>().AsSingle();
			Container.Bind<IState>().To<CigarHitState>().AsSingle();


			// The facade is added as a new component on the sub-container's default parent object.
			// CigarDespawner returns this same instance to the pool.
			Container.Bind<CigarEnemyFacade>().FromNewComponentOn(Container.DefaultParent.gameObject).AsSingle();

			Container.Bind<Game.Building.Interfaces.IHealthMonitor>().To<EnemyHealthMonitor>().AsSingle();
				
			Container.Bind<IDespawnable>().To<CigarDespawner>().AsSingle();
		}
	}
}

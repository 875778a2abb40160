/*
 * Registers a cigarette enemy's four states, using the generic attack state with no hit state, and
 * binds its facade and despawner.
 */
using Enemy;
using Enemy.CigaretteEnemy;
using Enemy.Interfaces;
using Enemy.States;
using UnityEngine;
using Zenject;

namespace _Main.Scripts.Enemy.CigaretteEnemy
{
    public class CigaretteEnemyStateInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<IState>().To<EnemyAttackState>().AsSingle();
            Container.Bind<IState>().To<EnemyDeadState>().AsSingle();
            Container.Bind<IState>().To<EnemyCaptureState>().AsSingle();
            Container.Bind<IState>().To<EnemyIdleState>().AsSingle();
            
            // The facade is created on the sub-container's default parent object and shared with
            // the despawner, which returns it to the pool.
            Container.Bind<CigaretteEnemyFacade>().FromNewComponentOn(Container.DefaultParent.gameObject).AsSingle();
            Container.Bind<IDespawnable>().To<CigaretteDespawner>().AsSingle();
        }
    }
}

/*
 * Registers the junk-food enemy's states, including the exploding dead state, as multiple IState
 * bindings. It also adds an ExplodableEnemyFacade component on the container's default parent
 * object and binds the despawner that the dead state uses to return that facade to its pool.
 */
using Enemy.CigaretteEnemy;
using Enemy.Interfaces;
using Enemy.States;
using Zenject;

namespace Enemy.JunkFoodEnemy.States
{
    public class JunkFoodEnemyStateInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<IState>().To<EnemyAttackState>().AsSingle();
            Container.Bind<IState>().To<ExplodableEnemyDeadState>().AsSingle();
            Container.Bind<IState>().To<EnemyCaptureState>().AsSingle();
            Container.Bind<IState>().To<EnemyIdleState>().AsSingle();
            
            Container.Bind<ExplodableEnemyFacade>().FromNewComponentOn(Container.DefaultParent.gameObject).AsSingle();
            
            Container.Bind<IDespawnable>().To<ExplodableEnemyDespawner>().AsSingle();
        }
    }
}

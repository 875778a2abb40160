/*
 * Registers the good enemy's four states (attack, capture, dead, idle) as multiple IState
 * bindings. It also adds a single BasicEnemyFacade component on the container's default parent
 * object.
 */
using Enemy.GoodEnemy.States;
using Enemy.States;
using Zenject;

namespace Enemy.GoodEnemy
{
    public class GoodEnemyStateInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<IState>().To<GoodEnemyAttackState>().AsSingle();
            Container.Bind<IState>().To<GoodEnemyCaptureState>().AsSingle();
            Container.Bind<IState>().To<GoodEnemyDeadState>().AsSingle();
            Container.Bind<IState>().To<EnemyIdleState>().AsSingle();
            
            Container.Bind<BasicEnemyFacade>().FromNewComponentOn(Container.DefaultParent.gameObject).AsSingle();
            
        }
    }
}

/*
 * Binds one shared EnemyManager, also under its interfaces so that its Initialize is called, and
 * one shared EnemyManagerModel.
 */
using Game;
using Zenject;

namespace Enemy
{
    public class EnemyManagerInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.BindInterfacesAndSelfTo<EnemyManager>().AsSingle();
            Container.Bind<EnemyManagerModel>().AsSingle();
        }
    }
}

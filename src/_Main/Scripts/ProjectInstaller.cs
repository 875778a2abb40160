using _Main.Scripts.GameState;
using _Main.Scripts.Settings;
using Zenject;

namespace _Main.Scripts
{
    public class ProjectInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<GameStateManager>().AsSingle();
            Container.Bind<MusicManager>().AsSingle();
        }
    }
}

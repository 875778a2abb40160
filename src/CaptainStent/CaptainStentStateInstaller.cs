/*
 * Registers Captain Stent's two states. The enum lists Idle, then Movement, the same order in
 * which the states are bound here.
 */
using CaptainStent.States;
using Enemy;
using Zenject;

namespace CaptainStent
{
    public class CaptainStentStateInstaller : MonoInstaller
    {
        public enum CaptainStentStates
        {
            Idle,
            Movement,
        }
    
        public override void InstallBindings()
        {
            Container.Bind<IState>().To<Idle>().AsSingle();
            Container.Bind<IState>().To<Movement>().AsSingle();
        }
    }
}

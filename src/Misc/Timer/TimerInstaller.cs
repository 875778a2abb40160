/*
 * Binds one shared TimerModel and one TimerController, registers the controller for disposal so
 * its per-frame subscription ends with the container, and makes PauseGameSignal pause that timer.
 */
using System;
using Enemy.Interfaces;
using Zenject;

namespace Misc.Timer
{
    public class TimerInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<TimerModel>().AsSingle();
            Container.Bind<IInitializable>().To<TimerModel>().AsSingle();
            Container.Bind<Interfaces.ITimer>().To<TimerController>().AsSingle();
            Container.Bind<IDisposable>().To<TimerController>().AsSingle();
            Container.BindSignal<PauseGameSignal>().To((TimerController x) => new Action(x.Pause)).AsSingle();
        }
    }
}

/*
 * Extends the base timer bindings with a progress bar: a ProgressBarTimerController acts as both
 * an IInitializable and the model's tick listener, and the bar and background transforms come from
 * serialized settings.
 */
using System;
using UnityEngine;
using Zenject;

namespace Misc.Timer.ProgressBarTimer
{
    public class ProgressBarTimerInstaller : TimerInstaller
    {
        [SerializeField] 
        private Settings _settings;

        public override void InstallBindings()
        {
            base.InstallBindings();
            // AsSingle on the same concrete type in both bindings yields one shared controller, so
            // the instance that gets initialized is the one that receives ticks.
            Container.Bind<IInitializable>().To<ProgressBarTimerController>().AsSingle();
            Container.Bind<Interfaces.ITimeTickListener>().To<ProgressBarTimerController>().AsSingle();
            Container.BindInstance(_settings);
        }

        [Serializable]
        public class Settings
        {
            [SerializeField] 
            private RectTransform _progressBaRectTransform;
            
            [SerializeField] 
            private RectTransform _backgroundRectTransform;

            public RectTransform ProgressBaRectTransform => _progressBaRectTransform;

            public RectTransform BackgroundRectTransform => _backgroundRectTransform;
        }
    }
}

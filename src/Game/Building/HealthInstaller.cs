/*
 * Zenject installer that binds the inspector-set Settings, from which HealthController takes its
 * starting health (3 unless changed in the inspector), and binds HealthController both as itself
 * and as IResetable.
 */
using System;
using Game.Building.Interfaces;
using UnityEngine;
using Zenject;

namespace Game.Building
{
    public class HealthInstaller : MonoInstaller
    {
        [Serializable]
        public class Settings
        {
            [SerializeField]
            private int _startingHealth = 3;

            public int StartingHealth => _startingHealth;
        }

        [SerializeField]
        private Settings _settings;

        public override void InstallBindings()
        {
            Container.BindInstance(_settings);
            Container.Bind<HealthController>().AsSingle();
            Container.Bind<IResetable>().To<HealthController>().AsSingle();
        }
    }
}

/*
 * Installs one heart's context. It binds the serialized CanvasGroup settings and one
 * HeartController. The controller is registered directly for the facade and also as
 * IInitializable, so Zenject runs its Initialize and the heart starts full.
 */
using System;
using Game.Building.Heart;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Game.Building.Heart
{
    public class HeartInstaller : MonoInstaller
    {
        [Serializable]
        public class Settings
        {
            [SerializeField]
            private CanvasGroup _heartUiElement;

            public CanvasGroup HeartUiElement
            {
                get => _heartUiElement;
                set => _heartUiElement = value;
            }

        }

        [SerializeField]
        private Settings _settings;

        public override void InstallBindings()
        {
            Container.BindInstance(_settings);
            Container.Bind<IInitializable>().To<HeartController>().AsSingle();
            Container.Bind<HeartController>().AsSingle();
        }
    }
}

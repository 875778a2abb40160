/*
 * Builds the building's context. It binds the serialized settings and the health manager that
 * drives the hearts and the sprite. It also binds a heart pool placed under the main canvas's
 * Hearts child, and a BuildingFacade added as a new component on this context's default parent
 * object.
 */
using System;
using Game.Building.Heart;
using UnityEngine;
using Zenject;
using Game.Building.Interfaces;
using DoozyUI;

namespace Game.Building
{
    public class BuildingInstaller : MonoInstaller
    {
        [Serializable]
        public class Settings
        {
            [SerializeField]
            private HeartFacade _heartFacade;

            [SerializeField]
            private SpriteRenderer _spriteRenderer;

            [SerializeField]
            private Sprite[] _buildingStateSprites;
            
            public HeartFacade HeartFacade => _heartFacade;

            public SpriteRenderer SpriteRenderer => _spriteRenderer;
            
            public Sprite[] BuildingStateSprites => _buildingStateSprites;
        }

        [SerializeField]
        private Settings _settings;


        [Inject]
        private UICanvas _mainCanvas;
        
        public override void InstallBindings()
        {
            Container.BindInstance(_settings);
            Container.Bind<IHealthMonitor>().To<BuildingHealthManager>()
                     .AsSingle();

            // The pool creates three hearts up front and can still grow when the health manager
            // asks for more.
            Container.BindMemoryPool<HeartFacade, HeartFacade.Pool>()
                     .WithInitialSize(3)
                     .FromComponentInNewPrefab(_settings.HeartFacade)
                     .UnderTransform(_mainCanvas.transform.Find("Hearts"));
            
            // AsSingle gives one facade for the context, and every consumer gets that same
            // component.
            Container.Bind<BuildingFacade>().FromNewComponentOn(Container.DefaultParent.gameObject)
                     .AsSingle();
        }
    }
}

/*
 * A Zenject installer for the map scene. It binds the scroll view, the cloud array and each
 * LevelFacade as an ILevel instance. It then binds the animation controller, the map controller
 * and the game-state listener.
 */
using _Main.Scripts.GameState;
using _Main.Scripts.GameState.Interfaces;
using _Main.Scripts.Map.Interfaces;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using DoozyUI;

namespace _Main.Scripts.Map
{
    public class MapInstaller : MonoInstaller
    {
        [SerializeField] private Settings _settings;

        public override void InstallBindings()
        {
            Container.BindInstance(_settings.MapScrollRect);
            Container.BindInstance(_settings.Clouds);
            // Binding every level under ILevel lets MapGameStateListener receive them all as a
            // List<ILevel> in the order set in the inspector.
            foreach (var level in _settings.Levels)
                Container.BindInstance<ILevel>(level);

            // Because of AsSingle on the concrete type, one MapAnimationController instance serves
            // as both IMapAnimation and IInitializable. MapController and MapGameStateListener
            // follow the same double-binding pattern.
            Container.Bind<IMapAnimation>().To<MapAnimationController>().AsSingle();
            Container.Bind<IInitializable>().To<MapAnimationController>().AsSingle();
            Container.Bind<IInitializable>().To<MapController>().AsSingle();
            Container.Bind<MapController>().AsSingle();
            Container.Bind<IGameStateListener>().To<MapGameStateListener>().AsSingle();
            Container.Bind<IInitializable>().To<MapGameStateListener>().AsSingle();
        }

        [System.Serializable]
        public class Settings
        {
            [SerializeField] private ScrollRect _mapScrollRect;
            [SerializeField] private UIElement[] _clouds;
            [SerializeField] private LevelFacade[] _levels;

            public LevelFacade[] Levels => _levels;

            public ScrollRect MapScrollRect
            {
                get { return _mapScrollRect; }
            }

            public UIElement[] Clouds
            {
                get { return _clouds; }
            }
        }
    }
}

/*
 * Wires the event-timer variant of the progress-bar timer: one shared controller and one
 * visualizer, the bar's RectTransform given only to the visualizer, and a pool of event markers
 * built from a prefab.
 */
using UnityEngine;
using Zenject;

namespace Misc.Timer.EventTimer.ProgressBarEventTimer
{
    public class ProgressBarEventTimerInstaller : MonoInstaller
    {
        [SerializeField]
        private RectTransform _rectTransform;
        
        [SerializeField]
        private GameObject _eventGraphics;

        public override void InstallBindings()
        {
            Container.Bind<IEventTimer>().To<EventTimerController>().AsSingle();
            Container.Bind<IEventVisualizer>().To<EventTimerVisualizer>().AsSingle();
            Container.BindInstance(_rectTransform).WhenInjectedInto<EventTimerVisualizer>();
            // Five copies of the marker prefab are created up front, and each pool item is handed
            // out as the prefab's RectTransform component.
            Container.BindMemoryPool<RectTransform, EventGraphicsFactory>().WithInitialSize(5)
                .FromComponentInNewPrefab(_eventGraphics);
        }

        public class EventGraphicsFactory : MonoMemoryPool<RectTransform> {}
    }
}

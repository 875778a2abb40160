/*
 * Draws event markers along a bar. Each added event spawns a graphic from the factory and parents
 * it under the bar's RectTransform. The marker is placed horizontally at the event's share of the
 * duration. ClearEvents hands every spawned marker back to the factory.
 */
using UnityEngine;
using Zenject;

namespace Misc.Timer.EventTimer.ProgressBarEventTimer
{
    public class EventTimerVisualizer : IEventVisualizer
    {
        private readonly RectTransform _rectTransform;
        private readonly ProgressBarEventTimerInstaller.EventGraphicsFactory _eventGraphicsFactory;
        private float _initialWidth;

        [Inject]
        public EventTimerVisualizer(RectTransform rectTransform, ProgressBarEventTimerInstaller.EventGraphicsFactory eventGraphicsFactory)
        {
            _rectTransform = rectTransform;
            _eventGraphicsFactory = eventGraphicsFactory;
        }

        public void OnEventAdded(float occuranceTime, float duration)
        {
            // A zero duration would divide by zero, so no marker is spawned in that case.
            if (duration != 0)
            {
                RectTransform eventGraphcis = _eventGraphicsFactory.Spawn();

                eventGraphcis.transform.SetParent(_rectTransform);
                // Example: a bar with width 400 and occurrence 15 of duration 60 gives x = 400 *
                // 15 / 60 = 100.
                eventGraphcis.anchoredPosition = new Vector2(
                    _rectTransform.sizeDelta.x * occuranceTime / duration, 0);
            }
        }

        public void ClearEvents()
        {
            _eventGraphicsFactory.DespawnAll();
        }
    }
}

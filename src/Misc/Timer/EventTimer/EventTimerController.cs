/*
 * Schedules timed events against the timer model. Each event runs once, on the first
 * ElapsedSeconds value below duration minus its occurrence time. For example, with duration 60 and
 * occurrence 10, it runs on the first value under 50. Events marked Show are also passed to an
 * optional visualizer as markers.
 */
using _Main.Scripts.Quests.SubQuest;
using UniRx;
using Zenject;

namespace Misc.Timer.EventTimer
{
    public class EventTimerController : IEventTimer
    {
        private readonly TimerModel _timerModel;
        private readonly IEventVisualizer _eventVisualizer;
        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        [Inject]
        public EventTimerController(TimerModel timerModel, [InjectOptional]IEventVisualizer eventVisualizer)
        {
            _timerModel = timerModel;
            _eventVisualizer = eventVisualizer;
        }

        public void Init(ITimeEvent[] events, float duration)
        {
            // Disposing the previous Init's subscriptions makes a new Init replace the scheduled
            // events rather than add to them.
            _disposables.Clear();

            if (_eventVisualizer != null)
            {
                _eventVisualizer.ClearEvents();
            }

            foreach (var timeEvent in events)
            {
                // The Subscribe lambda captures this per-iteration copy of the event.
                var localScopeCopy = timeEvent;
                // Take(1) ends each subscription after its first match, so an event executes at
                // most once per Init even though later values also pass the filter.
                _disposables.Add(
                    _timerModel.ElapsedSeconds.Where(x => x < duration - localScopeCopy.OccuranceTime).Take(1)
                        .Subscribe(x =>
                        {
                            localScopeCopy.Execute();
                        }));
                // The visualizer is injected optionally, so without one no markers are drawn, but
                // events still fire.
                if (_eventVisualizer != null && timeEvent.Show)
                {
                    _eventVisualizer.OnEventAdded(timeEvent.OccuranceTime, duration);
                }
            }
        }
    }
}

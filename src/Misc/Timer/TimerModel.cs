/*
 * Holds the timer state that the controller and listeners share: remaining seconds as a reactive
 * value, the running flag and the duration. Initialize runs its setup once. It builds the finish
 * stream, which passes only negative values, and forwards each value change, together with the
 * current Duration, to an optional tick listener.
 */
using System;
using Misc.Timer.Interfaces;
using UniRx;
using Zenject;

namespace Misc.Timer
{
    public class TimerModel : IInitializable
    {
        private readonly ITimeTickListener _timeTickListener;
        
        private readonly ReactiveProperty<float> _elapsedSeconds = new ReactiveProperty<float>();

        private bool _isInit;

        private IObservable<float> _timerFinished;

        [Inject]
        public TimerModel([InjectOptional] ITimeTickListener timeTickListener)
        {
            _timeTickListener = timeTickListener;
            StartTimer = false;
        }

        /// <summary>
        /// Built lazily here or in Initialize, whichever runs first, and then reused so every
        /// subscriber watches the same stream.
        /// </summary>
        public IObservable<float> TimerFinished => _timerFinished ?? (_timerFinished = ElapsedSeconds.Where(x => x < 0)
                .AsObservable());

        public ReactiveProperty<float> ElapsedSeconds => _elapsedSeconds;
        public bool StartTimer { get; set; }

        public void Initialize()
        {
            // TimerController.Init calls this on every init and the container calls it as well;
            // the guard keeps the tick listener subscribed only once.
            if (_isInit) return;
            _isInit = true;

            if (_timerFinished == null)
            {
                _timerFinished = ElapsedSeconds.Where(x => x < 0)
                    .AsObservable();
            }

            if (_timeTickListener != null)
            {
                _elapsedSeconds.Subscribe(x => _timeTickListener.OnTimeTick(x, Duration));
            }
        }

        public float Duration { get; set; }
    }
}

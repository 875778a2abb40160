/*
 * Drives a countdown stored in TimerModel. Init resets the remaining seconds to the duration and
 * subscribes a per-frame step that subtracts Time.deltaTime while the model's StartTimer flag is
 * set. StartTimer, Pause and Restart only change that flag and value. Stop drops the frame
 * subscription, so Init must be called again before the timer can run.
 */
using System;
using UniRx;
using UnityEngine;
using Zenject;

namespace Misc.Timer
{
    public class TimerController : Interfaces.ITimer, IDisposable
    {
        protected readonly TimerModel TimerModel;

        private IDisposable _frameObservable;

        [Inject]
        public TimerController(TimerModel timerModel)
        {
            TimerModel = timerModel;
        }

        public void Restart()
        {
            Init(TimerModel.Duration);
            TimerModel.StartTimer = true;
        }

        public IObservable<float> OnTimeElapsed => TimerModel.TimerFinished;

        public void StartTimer()
        {
            TimerModel.StartTimer = true;
        }

        public void Pause()
        {
            TimerModel.StartTimer = false;
        }

        public void Stop()
        {
            _frameObservable?.Dispose();
            // Setting zero directly never passes through a negative value, so stopping does not
            // fire TimerModel.TimerFinished.
            TimerModel.ElapsedSeconds.Value = 0;
            TimerModel.StartTimer = false;
        }

        public void Init(float duration)
        {
            TimerModel.Initialize();
            TimerModel.Duration = duration;
            TimerModel.ElapsedSeconds.Value = duration;
            // Disposing any earlier frame subscription stops repeated Init or Restart calls from
            // subtracting deltaTime more than once per frame.
            _frameObservable?.Dispose();
            _frameObservable = Observable.EveryUpdate()
                .Subscribe(x =>
                    {
                        if (!TimerModel.StartTimer) return;

                        TimerModel.ElapsedSeconds.Value -= Time.deltaTime;

                        // The negative value is published before the clamp, and that is what
                        // TimerFinished reacts to. Example: 0.01 left with a deltaTime of 0.016
                        // emits -0.006, then 0.
                        if (TimerModel.ElapsedSeconds.Value < 0)
                        {
                            TimerModel.ElapsedSeconds.Value = 0;
                            TimerModel.StartTimer = false;
                        }
                    });
        }

        public void Dispose()
        {
            _frameObservable?.Dispose();
        }
    }
}

/*
 * Exposes the timer through a MonoBehaviour by forwarding every ITimer call and the elapsed-time
 * stream to the ITimer injected through Construct.
 */
using System;
using UniRx;
using UnityEngine;
using Zenject;
using ITimer = Misc.Timer.Interfaces.ITimer;

namespace Misc.Timer
{
    public class TimerFacade : MonoBehaviour, ITimer
    {
        private ITimer _timerController;

        [Inject]
        public void Construct(ITimer timerController)
        {
            _timerController = timerController;
        }

        public void StartTimer()
        {
            _timerController.StartTimer();
        }

        public void Pause()
        {
            _timerController.Pause();
        }

        public void Stop()
        {
            _timerController.Stop();
        }

        public void Init(float duration)
        {
            _timerController.Init(duration);
        }

        public void Restart()
        {
            _timerController.Restart();
        }

        /// <summary>
        /// The stream is fetched from the controller on each access rather than cached here.
        /// </summary>
        public IObservable<float> OnTimeElapsed => _timerController.OnTimeElapsed;
    }
}

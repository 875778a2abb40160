using System;

namespace Misc.Timer.Interfaces
{
    public interface ITimer
    {
        void StartTimer();
        void Pause();
        void Stop();
        void Init(float duration);
        void Restart();
        IObservable<float> OnTimeElapsed { get; }
    }
}

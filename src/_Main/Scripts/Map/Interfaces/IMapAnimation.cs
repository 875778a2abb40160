using System;

namespace _Main.Scripts.Map.Interfaces
{
    public interface IMapAnimation
    {
        void HideClouds(Action onAnimationFinished);
        void ZoomMap(Action onZoomFinished);
    }
}

/*
 * Connects the screen tapped signal to the tap listener for the life of the container. Initialize
 * adds the listener's OnScreenTapped as a handler and Dispose removes it, so taps fired by
 * InputController or ScreenTappedDetector reach Movement.
 */
using System;
using CaptainStent.Interfaces;
using Misc;
using Zenject;
using static CaptainStent.InputController;

namespace CaptainStent
{
    
    
    public class CaptainStentSignalsManager : IInitializable, IDisposable
    {
        
        private readonly IScreenTapListener _screenTapListener;
        private ScreenTappedSignal _screenTappedSignal;

        public CaptainStentSignalsManager(IScreenTapListener screenTapListener, ScreenTappedSignal screenTappedSignal)
        {
            _screenTapListener = screenTapListener;
            _screenTappedSignal = screenTappedSignal;
        }

        public void Initialize()
        {
            _screenTappedSignal += _screenTapListener.OnScreenTapped;
        }

        public void Dispose()
        {
            _screenTappedSignal -= _screenTapListener.OnScreenTapped;
        }
    }
}

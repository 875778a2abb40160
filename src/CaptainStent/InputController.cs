/*
 * Polls the space bar each frame and turns it into the same tap signal that touch input uses.
 * _isPressed remembers the previous frame, so the signal fires once with false on press and once
 * with true on release.
 */
using Misc;
using UnityEngine;
using Zenject;

namespace CaptainStent
{
    public class InputController : ITickable
    {
        private readonly ScreenTappedSignal _screenTappedSignal;

        public class ScreenTappedSignal : Signal<Ref<bool>, ScreenTappedSignal>
        {
        } //true - released, false - tapped

        private bool _isPressed;

        public InputController(ScreenTappedSignal screenTappedSignal)
        {
            _screenTappedSignal = screenTappedSignal;
        }

        /// <summary>
        /// Example: if the key is held for three frames, Fire(false) runs on the first, nothing
        /// runs on the next two, and Fire(true) runs on the first frame the key is up.
        /// </summary>
        public void Tick()
        {
            if (Input.GetKey(KeyCode.Space))
            {
                if (!_isPressed)
                {
                    _screenTappedSignal.Fire(false);
                    _isPressed = true;
                }
            }
            else
            {
                if (_isPressed)
                {
                    _isPressed = false;
                    _screenTappedSignal.Fire(true);
                }
            }
            
        }
    }
}

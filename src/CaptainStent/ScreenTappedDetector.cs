/*
 * Turns UI pointer events into the screen tapped signal. Pointer down fires false (tapped) and
 * pointer up fires true (released), the same convention InputController uses for the space bar, so
 * both inputs drive Movement the same way.
 */
using Misc;
using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;
using Debug = System.Diagnostics.Debug;

namespace CaptainStent
{
    public class ScreenTappedDetector : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        private InputController.ScreenTappedSignal _screenTappedSignal;
 
        [Inject]
        public void Construct(InputController.ScreenTappedSignal screenTappedSignal)
        {
            _screenTappedSignal = screenTappedSignal;
        }
        
        public void OnPointerDown(PointerEventData eventData)
        {
            _screenTappedSignal.Fire(false);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            _screenTappedSignal.Fire(true);
        }
    }
}

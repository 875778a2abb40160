/*
 * Pinch-to-zoom for scrollable UI. While exactly two fingers touch, the scroll rect is disabled
 * and this object's uniform scale follows the change in distance between the fingers, clamped
 * between the minimum and maximum scale. Any other touch count re-enables scrolling.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Misc.Zoom
{
    public class PinchZoom : MonoBehaviour
    {
        [SerializeField]
        private ScrollRect _scrollRect;

        [SerializeField]
        private float _zoomSpeed = 0.5f;
        [SerializeField] private float _maxScale = 1f;
        [SerializeField] private float _minScale = 0.7f;

        private void Update()
        {
            // Scrolling is switched off during the pinch so that moving two fingers does not also
            // pan the content.
            if (Input.touchCount == 2)
            {
                // Store both touches.
                _scrollRect.enabled = false;
                Touch touchZero = Input.GetTouch(0);
                Touch touchOne = Input.GetTouch(1);

                // Find the position in the previous frame of each touch.
                Vector2 prevTouchDeltaPos = touchZero.position - touchZero.deltaPosition;
                // Positions are divided by screen width and height, so distances are fractions of
                // the screen and zoom speed does not depend on resolution.
                prevTouchDeltaPos = Vector2.Scale(prevTouchDeltaPos,new Vector2(1.0f / Screen.width, 1.0f / Screen.height));

                Vector2 prevTouchDeltaPosOne = touchOne.position - touchOne.deltaPosition;
                prevTouchDeltaPosOne = Vector2.Scale(prevTouchDeltaPosOne, new Vector2(1.0f / Screen.width, 1.0f / Screen.height));

                // Find the magnitude of the vector (the distance) between the touches in each frame.
                float prevTouchDeltaMag = (prevTouchDeltaPos - prevTouchDeltaPosOne).magnitude;
                // The current distance between the fingers, in the same normalized units.
                float touchDeltaMag = (Vector2.Scale(touchZero.position, new Vector2(1.0f / Screen.width, 1.0f / Screen.height)) - Vector2.Scale(touchOne.position, new Vector2(1.0f / Screen.width, 1.0f / Screen.height))).magnitude;

                // Find the difference in the distances between each frame.
                float deltaMagnitude = prevTouchDeltaMag - touchDeltaMag;
                
                // The difference is positive when the fingers move together, which shrinks the
                // scale. Example: the distance grows from 0.5 to 0.6, the delta is -0.1, and the
                // scale rises by 0.1 * 0.5 = 0.05.
                transform.localScale -= Vector3.one * deltaMagnitude * _zoomSpeed;

                // Only x is clamped and then copied to all axes, so the scale stays uniform,
                // within 0.7 to 1 by default.
                float clampedZoom = Mathf.Clamp(transform.localScale.x, _minScale, _maxScale);

                transform.localScale = Vector3.one * clampedZoom;
            }
            else
            {
                _scrollRect.enabled = true;
            }
        }
    }
}

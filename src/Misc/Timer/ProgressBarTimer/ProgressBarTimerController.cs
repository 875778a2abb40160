/*
 * Resizes a progress bar on each timer tick, so its width grows from zero to the background's
 * width as the remaining time falls from the full duration to zero.
 */
using UnityEngine;
using Zenject;

namespace Misc.Timer.ProgressBarTimer
{
    public class ProgressBarTimerController : IInitializable, Interfaces.ITimeTickListener
    {
        private readonly ProgressBarTimerInstaller.Settings _settings;
        
        private float _initialWidth;
        private bool _isInit;

        [Inject]
        public ProgressBarTimerController(ProgressBarTimerInstaller.Settings settings)
        {
            _settings = settings;            
        }

        public void Initialize()
        {
            _isInit = true;
            _initialWidth = _settings.BackgroundRectTransform.sizeDelta.x;            
        }

        public void OnTimeTick(float value, float initialValue)
        {
            // Ticks that arrive before Initialize are ignored, and a zero duration is skipped so
            // the width formula never divides by it.
            if (!_isInit || _settings.ProgressBaRectTransform == null || initialValue == 0) return;

            // Example: background width 300, duration 10 and 7.5 seconds remaining give 300 * 2.5
            // / 10 = 75.
            _settings.ProgressBaRectTransform.sizeDelta = new Vector2(_initialWidth * (initialValue - value) / initialValue,
                _settings.ProgressBaRectTransform.sizeDelta.y);
        }
    }
}

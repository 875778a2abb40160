/*
 * Fades one heart icon. Activate tweens its CanvasGroup alpha over half a second: to 1 for a full
 * heart, or 0.2 for a spent one. Initialize shows the heart as full when its context starts.
 */
using DG.Tweening;
using Zenject;

namespace Game.Building.Heart
{
    public class HeartController : IInitializable
    {
        private readonly HeartInstaller.Settings _settings;

        [Inject]
        public HeartController(HeartInstaller.Settings settings)
        {
            _settings = settings;
        }

        public void Activate(bool setActive)
        {
            if (setActive)
            {
                _settings.HeartUiElement.DOFade(1,.5f);
            }
            else
            {
                _settings.HeartUiElement.DOFade(.2f, .5f);
            }
        }

        public void Initialize()
        {
            Activate(true);
        }
    }
}

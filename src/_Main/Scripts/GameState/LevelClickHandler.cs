/*
 * Shows the popups for a level button. An unlocked level offers Later, which closes the popup, or
 * Start, which stores the level's scene and fades to the Loading scene. A locked level offers only
 * Later.
 */
using _Main.Scripts.GameState.Interfaces;
using DoozyUI;
using SafePlayerPrefs;
using UnityEngine;
using UnityEngine.Events;

namespace _Main.Scripts.GameState
{
    public class LevelClickHandler : ILevelClickHandler
    {
        private readonly LevelInstaller.Settings _settings;

        public LevelClickHandler(LevelInstaller.Settings settings)
        {
            _settings = settings;
        }

        public void OnUnlockedClicked()
        {
            const string popupName = "UnlockedLevelPopup";
            // Button labels and actions pair by index: "Later" runs the first action and "Start"
            // the second.
            UIManager.ShowNotification(popupName, -1f, false, _settings.PopupHeader.Text, _settings.PopupMessage.Text, _settings.UnlockedLevelPopupIcon,
                new[] { "Later", "Start" },
                new UnityAction[]
                {
                    (() => { UIManager.HideUiElement(popupName); }),
                    () =>
                    {
                        // LoadingManager reads this key in the Loading scene and fades on to the
                        // stored scene.
                        SafePlayerPrefs.SafePlayerPrefs.SetString("levelToLoad", _settings.SceneName);
                        Initiate.Fade("Loading", Color.black, 0.5f, 0f, 0f);
                    }
                });
        }

        public void OnLockedClicked()
        {
            // Both popups share the localized header and message and differ only in icon and
            // buttons.
            const string popupName = "LockedLevelPopup";
            UIManager.ShowNotification(popupName, -1f, false, _settings.PopupHeader.Text, _settings.PopupMessage.Text, _settings.LockedLevelPopupIcon,
               new[] { "Later" }, new UnityAction[] { (() => { UIManager.HideUiElement(popupName); }) });
        }
    }
}

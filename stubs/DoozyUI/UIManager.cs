// Small working replacement for DoozyUI (a UI and sound asset; no registry serves it): notifications are
// popups the host shows with their title, message and buttons by label; a button runs its callback;
// HideUiElement hides a popup, then runs its on-hide callback. Sound output is a device: it is printed.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DoozyUI
{
    public static class UIManager
    {
        public static class Soundy
        {
            public static float masterVolume = 1f;
            private static readonly HashSet<string> Database = new HashSet<string>();
            private static GameObject _channels;

            public static void AddSoundToDatabase(string soundName) => Database.Add(soundName);

            public static AudioSource GetChannelPlayingClip(string soundName) =>
                Channels.GetComponents<AudioSource>().FirstOrDefault(s => s.isPlaying && s.clip.name == soundName);

            internal static void Play(string soundName)
            {
                var source = Channels.GetComponents<AudioSource>().FirstOrDefault(s => s.clip.name == soundName);
                if (source == null)
                {
                    source = Channels.AddComponent<AudioSource>();
                    source.clip = new AudioClip {name = soundName};
                }
                source.Play();
            }

            private static GameObject Channels
            {
                get
                {
                    if (_channels != null) return _channels;
                    _channels = new GameObject("Soundy");
                    UnityEngine.Object.DontDestroyOnLoad(_channels);
                    return _channels;
                }
            }
        }

        public static void PlaySound(string soundName) => Soundy.Play(soundName);

        /// <summary>
        /// volume and pitch are ignored in this stub, unlike DoozyUI, which plays the sound with
        /// them.
        /// </summary>
        public static void PlaySound(string soundName, float volume, float pitch) => Soundy.Play(soundName);

        /// <summary>
        /// lifetime, addToQueue and icon are ignored in this stub, so the popup shows at once and
        /// stays until hidden. DoozyUI hides it after its lifetime and can queue it behind other
        /// notifications.
        /// </summary>
        public static UINotification ShowNotification(string name, float lifetime, bool addToQueue, string title, string message,
            Sprite icon, string[] buttonNames, UnityAction[] buttonCallbacks) =>
            UINotification.Show(name, title, message, buttonNames, buttonCallbacks, null);

        public static UINotification ShowNotification(string name, float lifetime, bool addToQueue, string[] buttonNames,
            UnityAction[] buttonCallbacks, UnityAction hideCallback) =>
            UINotification.Show(name, null, null, buttonNames, buttonCallbacks, hideCallback);

        public static UINotification ShowNotification(string name, float lifetime, bool addToQueue, string title, string message,
            Sprite icon, UnityAction hideCallback) =>
            UINotification.Show(name, title, message, new string[0], new UnityAction[0], hideCallback);

        public static void HideUiElement(string elementName)
        {
            foreach (var notification in UnityEngine.Object.FindObjectsOfType<UINotification>().Where(n => n.name == elementName)) notification.Hide();
        }
    }

    public class UINotification : MonoBehaviour
    {
        public Button closeButton;
        private UnityAction _hideCallback;

        public string Title { get; private set; }
        public string Message { get; private set; }

        internal static UINotification Show(string name, string title, string message, string[] buttonNames,
            UnityAction[] callbacks, UnityAction hideCallback)
        {
            var notification = new GameObject(name, typeof(RectTransform)).AddComponent<UINotification>();
            notification.Title = title;
            notification.Message = message;
            notification._hideCallback = hideCallback;
            for (var i = 0; i < buttonNames.Length; i++)
                notification.AddButton(buttonNames[i]).onClick.AddListener(callbacks[i]);
            notification.closeButton = notification.AddButton("Close");
            notification.closeButton.onClick.AddListener(notification.Hide);
            Engine.Print($"[popup] {name}{(string.IsNullOrEmpty(title) ? "" : ": " + title)}{(string.IsNullOrEmpty(message) ? "" : " - " + message)}" +
                         $" [{string.Join(", ", buttonNames.Concat(new[] {"Close"}))}]");
            return notification;
        }

        private Button AddButton(string label)
        {
            var button = new GameObject(label, typeof(RectTransform)).AddComponent<Button>();
            button.transform.SetParent(transform, false);
            return button;
        }

        public void Hide()
        {
            if (Destroyed) return;
            Engine.Print("[popup hidden] " + name);
            Destroy(gameObject);
            _hideCallback?.Invoke();
        }
    }

    public class UICanvas : MonoBehaviour
    {
        public RectTransform RectTransform => transform as RectTransform;
    }

    public class UIElement : MonoBehaviour
    {
        public UnityEvent OnOutAnimationsFinish = new UnityEvent();
        private bool _hidden;

        // An element already hidden or hiding is not hidden again: its out animation finishes once.
        public void Hide(bool instantAction)
        {
            if (_hidden) return;
            _hidden = true;
            DG.Tweening.TweenSettingsExtensions.OnComplete(
                DG.Tweening.DOTween.To(() => 0f, x => { }, 1f, instantAction ? 0f : 1f), () =>
                {
                    gameObject.SetActive(false);
                    OnOutAnimationsFinish.Invoke();
                });
        }
    }
}

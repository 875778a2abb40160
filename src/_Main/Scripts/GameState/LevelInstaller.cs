/*
 * A Zenject installer for one level's context. It binds the inspector-set Level data, Settings and
 * color settings as instances. It then binds LevelModel, LevelStateManager, LevelController and
 * LevelClickHandler as singles. Settings holds the scene references a level node needs and the
 * scene name to load.
 */
using System;
using _Main.Scripts.GameState.Interfaces;
using Lean.Localization;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace _Main.Scripts.GameState
{
    public class LevelInstaller : MonoInstaller
    {
        [SerializeField] private Level _levelInfo;
        [SerializeField] private Settings _settings;
        [SerializeField] private LevelStateManager.Settings _colorSettings;

        public override void InstallBindings()
        {
            Container.BindInstance(_levelInfo);
            Container.BindInstance(_settings);
            Container.BindInstance(_colorSettings);
            Container.Bind<LevelModel>().AsSingle();
            // LevelStateManager depends on ILevelClickHandler and both settings objects, all of
            // which are bound in this method.
            Container.Bind<ICompleteStateChangeListener>().To<LevelStateManager>().AsSingle();
            // LevelController is bound both as IInitializable and as itself. AsSingle on the same
            // concrete type shares one instance, so Initialize runs on the same controller that
            // LevelFacade receives.
            Container.Bind<IInitializable>().To<LevelController>().AsSingle();
            Container.Bind<LevelController>().AsSingle();
            Container.Bind<ILevelClickHandler>().To<LevelClickHandler>().AsSingle();
        }

        [Serializable]
        public class Settings
        {
            /// <summary>
            /// The scene name written to "levelToLoad" when Start is chosen on an unlocked level.
            /// </summary>
            [SerializeField] private string _sceneName;
            /// <summary>
            /// LevelStateManager clears and re-adds this button's click listeners on every state
            /// change.
            /// </summary>
            [SerializeField] private Button _button;
            /// <summary>
            /// The circle image is tinted by state and is also scaled and tinted by the pulse
            /// sequence.
            /// </summary>
            [SerializeField] private Image _circleRender;
            [SerializeField] private Image _ribbonRenderer;
            /// <summary>
            /// The status image shows the lock or completed sprite and is hidden for other states.
            /// </summary>
            [SerializeField] private Image _circleStatus;
            /// <summary>
            /// The map position used for focusing; when null, LevelController.SetFocus does
            /// nothing.
            /// </summary>
            [SerializeField] private Transform _transform;
            [SerializeField] private Sprite _lockedLevelPopupIcon;
            [SerializeField] private Sprite _unlockedLevelPopupIcon;
            /// <summary>
            /// Header and message text shared by the locked and unlocked popups.
            /// </summary>
            [SerializeField] private LeanLocalizedString _popupHeader;
            [SerializeField] private LeanLocalizedString _popupMessage;

            public Image CircleRender
            {
                get { return _circleRender; }
            }

            public Image RibbonRenderer
            {
                get { return _ribbonRenderer; }
            }

            public Image CircleStatus
            {
                get { return _circleStatus; }
            }

            public Button Button
            {
                get { return _button; }
            }

            public Transform Transform
            {
                get { return _transform; }
            }

            public Sprite LockedLevelPopupIcon
            {
                get { return _lockedLevelPopupIcon; }
            }

            public Sprite UnlockedLevelPopupIcon
            {
                get { return _unlockedLevelPopupIcon; }
            }

            public LeanLocalizedString PopupHeader
            {
                get { return _popupHeader; }
            }

            public LeanLocalizedString PopupMessage
            {
                get { return _popupMessage; }
            }

            public string SceneName
            {
                get { return _sceneName; }
            }
        }
    }
}

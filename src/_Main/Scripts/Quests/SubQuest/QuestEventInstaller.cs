/*
 * Binds one serialized settings object for a quest event. Its Settings extends the spawn-event
 * settings with the popup icon, the localized message and the captain's face, so a notifying event
 * reads its timing and display data from one object.
 */
using System;
using _Main.Scripts.Quests.SubQuest.SpawnEvent;
using CaptainStent;
using Game.Building;
using Lean.Localization;
using UnityEngine;
using Zenject;

namespace _Main.Scripts.Quests.SubQuest
{
    public class QuestEventInstaller : MonoInstaller
    {
        [SerializeField]
        private Settings _settings;

        public override void InstallBindings()
        {
            Container.BindInstance(_settings);
        }

        [Serializable]
        public class Settings : SpawnEventInstaller.Settings
        {
            [SerializeField]
            private Sprite _notificationIcon;
        
            [SerializeField]
            private LeanLocalizedString _notificationMessage;

            [SerializeField] 
            private CaptainStentFace _stentFace;
            public Sprite NotificationIcon => _notificationIcon;

            public LeanLocalizedString NotificationMessage => _notificationMessage;

            public CaptainStentFace StentFace => _stentFace;
        }
    }
}

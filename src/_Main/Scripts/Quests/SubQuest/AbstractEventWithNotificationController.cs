/*
 * Base for quest events that first show a commentary popup. Execute sets the captain's face,
 * freezes game time and shows the notification. Closing the popup restores time and an idle face
 * and then calls the subclass's OnQuestEventStart, so the event's effect starts only after the
 * player dismisses it.
 */
using System;
using CaptainStent;
using CaptainStent.FacialExpresionsManager;
using DoozyUI;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Zenject;

namespace _Main.Scripts.Quests.SubQuest
{
    public abstract class AbstractEventWithNotificationController : IQuestEvent
    {
        protected readonly QuestEventInstaller.Settings _settings;
        private readonly IFacialExpressionManager _facialExpressionManager;

        [Inject]
        protected AbstractEventWithNotificationController(QuestEventInstaller.Settings settings, IFacialExpressionManager facialExpressionManager)
        {
            _settings = settings;
            _facialExpressionManager = facialExpressionManager;
        }

        public void Execute()
        {
            _facialExpressionManager.SetFacialExpression(_settings.StentFace);
            
            Time.timeScale = 0;
            var notification = UIManager.ShowNotification("StentCommentaryPopup", -1, false, string.Empty,
                _settings.NotificationMessage.Text, _settings.NotificationIcon, () =>
                 {
                     Time.timeScale = 1;
                     _facialExpressionManager.SetFacialExpression(CaptainStentFace.Idle);
                     OnQuestEventStart();
                 });
            
            //this is ugly fix for Doozy.. awsome, super easy to use and big pain sometimes
            notification.closeButton.interactable = false;

            // Uses a scheduler that ignores time scale, because with timeScale at 0 a scaled
            // one-second timer would never fire and the close button would stay disabled.
            Observable.Timer(TimeSpan.FromSeconds(1), Scheduler.MainThreadIgnoreTimeScale).Subscribe(_ => notification.closeButton.interactable = true);
        }

        /// <summary>
        /// Runs after the popup closes, with time scale already back at 1.
        /// </summary>
        public abstract void OnQuestEventStart();
    }
}

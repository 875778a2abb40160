/*
 * Builds the defend-quest context. Each quest-event prefab becomes one ITimeEvent resolved from
 * its own sub-container, and the timer prefab supplies ITimer and IEventTimer under the main
 * canvas's Timer child. The serialized duration goes only to DefendQuest, and
 * QuestCompletionSignal is routed to DefendQuest.OnCompletion.
 */
using System;
using _Main.Scripts.Quests.SubQuest;
using Game;
using Game.Building;
using Misc.Timer;
using Misc.Timer.EventTimer;
using Misc.Timer.Interfaces;
using UnityEngine;
using Zenject;
using ITimer = Misc.Timer.Interfaces.ITimer;

namespace _Main.Scripts.Quests
{
    public class DefendQuestInstaller : MonoInstaller
    {
        /// <summary>
        /// Injected from the parent container before InstallBindings runs, which this installer
        /// needs to find the Timer transform.
        /// </summary>
        [Inject]
        private DoozyUI.UICanvas _mainCanvas;
        
        [SerializeField]
        private Settings _settings;

        public override void InstallBindings()
        {
            foreach (GameObject gameObject in _settings.QuestEvents)
            {
                // All of these share the ITimeEvent contract, so DefendQuest's List<ITimeEvent>
                // receives one event per prefab.
                Container.Bind<ITimeEvent>().FromSubContainerResolve().ByNewPrefab(gameObject).AsSingle();
            }
            
            Container.Bind<ITimer>().FromSubContainerResolve().ByNewPrefab(_settings.TimerFacade)
                .UnderTransform(_mainCanvas.transform.Find("Timer")).AsSingle();
            
            // This binding instantiates the prefab again, so IEventTimer comes from a separate
            // copy from the one serving ITimer.
            Container.Bind<IEventTimer>().FromSubContainerResolve().ByNewPrefab(_settings.TimerFacade)
                .UnderTransform(_mainCanvas.transform.Find("Timer")).AsSingle();

            // Restricted to DefendQuest so that this float is not injected into other float
            // parameters.
            Container.BindInstance(_settings.QuestDuration).WhenInjectedInto<DefendQuest>();

            Container.Bind<IBuildingDefendQuest>().To<DefendQuest>().AsSingle();
            
            Container.BindSignal<Misc.Ref<bool>, DefendQuest.QuestCompletionSignal>()
                .To((DefendQuest x) => new Action<Misc.Ref<bool>>(x.OnCompletion)).AsSingle();
        }

        [Serializable]
        public class Settings
        {
            [SerializeField]
            private GameObject _timerFacade;

            [SerializeField]
            private GameObject[] _questEvents;

            [SerializeField]
            private float _questDuration = 10.0f;

            public GameObject TimerFacade => _timerFacade;

            public float QuestDuration => _questDuration;

            public GameObject[] QuestEvents => _questEvents;
        }
    }
}

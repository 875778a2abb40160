/*
 * Adds an enemy type to the quest-event settings, used as an index into the resolved enemy
 * managers, and binds ITimeEvent to the spawn event that shows a notification.
 */
using CaptainStent;
using Game.Building;
using UnityEngine;
using Zenject;

namespace _Main.Scripts.Quests.SubQuest.OxygenSpawnEvent
{
    public class EnemySpawnEventWithNotificationInstaller : QuestEventInstaller
    {
        [SerializeField]
        private int _enemyType;

        public override void InstallBindings()
        {
            base.InstallBindings();
            Container.BindInstance(_enemyType);
            Container.Bind<ITimeEvent>().To<EnemySpawnWithNotificationEventWithNotificationManager>().AsSingle();
        }
    }
}

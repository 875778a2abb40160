/*
 * Configures a quest event that starts enemy spawning without a popup: settings with the
 * occurrence time and show flag, the index of the enemy manager, and ITimeEvent bound to
 * SpawnEventManager.
 */
using System;
using Game.Building;
using UnityEngine;
using Zenject;

namespace _Main.Scripts.Quests.SubQuest.SpawnEvent
{
    public class SpawnEventInstaller : MonoInstaller
    {
        [SerializeField]
        private Settings _settings;
        
        [SerializeField]
        private int _enemySpawnerId;
        
        public override void InstallBindings()
        {
            Container.BindInstance(_settings);
            // Bound as a plain int, so it reaches SpawnEventManager's enemySpawnerId parameter.
            Container.BindInstance(_enemySpawnerId);
            Container.Bind<ITimeEvent>().To<SpawnEventManager>().AsSingle();
        }

        [Serializable]
        public class Settings
        {
            [SerializeField]
            private float _occuranceTime = 0f;

            [SerializeField]
            private bool _show = true;
            public bool Show => _show;

            public float OccuranceTime => _occuranceTime;
        }
    }
}

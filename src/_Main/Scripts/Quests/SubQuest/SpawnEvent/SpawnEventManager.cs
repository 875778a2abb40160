/*
 * A time event that starts one enemy manager spawning against the building as soon as Execute
 * runs, with no notification; timing and visibility come from its settings.
 */
using Game.Building;
using System.Collections.Generic;

namespace _Main.Scripts.Quests.SubQuest.SpawnEvent
{
    public class SpawnEventManager : ITimeEvent, IQuestEvent
    {
        private readonly SpawnEventInstaller.Settings _settings;
        private readonly BuildingFacade _buildingFacade;
        private readonly global::Enemy.EnemyManagerFacade _enemyManagerFacade;

        public SpawnEventManager(SpawnEventInstaller.Settings settings, int enemySpawnerId, 
            List<global::Enemy.EnemyManagerFacade> enemyManagers, BuildingFacade buildingFacade)
        {
            _settings = settings;
            _buildingFacade = buildingFacade;
            // The manager is chosen once, by position in the injected list; an index past the end
            // throws here.
            _enemyManagerFacade = enemyManagers[enemySpawnerId];
        }

        public void Execute()
        {
            _enemyManagerFacade.StartSpawning(_buildingFacade);
        }

        public float OccuranceTime => _settings.OccuranceTime;

        public bool Show => _settings.Show;
    }
}

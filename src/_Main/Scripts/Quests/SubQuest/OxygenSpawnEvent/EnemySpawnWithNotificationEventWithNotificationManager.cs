/*
 * A quest event that, once its commentary popup is closed, starts the chosen enemy manager
 * spawning against the building; timing and visibility come from the shared settings.
 */
using CaptainStent.FacialExpresionsManager;
using Game.Building;
using Zenject;

namespace _Main.Scripts.Quests.SubQuest.OxygenSpawnEvent
{
    public class EnemySpawnWithNotificationEventWithNotificationManager : AbstractEventWithNotificationController, ITimeEvent
    {
        private readonly BuildingFacade _buildingFacade;
        private readonly global::Enemy.EnemyManagerFacade _enemySpawner;

        [Inject]
        public EnemySpawnWithNotificationEventWithNotificationManager(QuestEventInstaller.Settings settings, IFacialExpressionManager facialExpressionManager,BuildingFacade buildingFacade, int enemyType, DiContainer container) : base(settings, facialExpressionManager)
        {
            _buildingFacade = buildingFacade;
            // Chooses by position among all EnemyManagerFacade bindings: enemyType 1 means the
            // second one, and an index past the end throws during construction.
            _enemySpawner = container.ResolveAll<global::Enemy.EnemyManagerFacade>()[enemyType];
        }

        public override void OnQuestEventStart()
        {
            _enemySpawner.StartSpawning(_buildingFacade);
        }

        public float OccuranceTime => _settings.OccuranceTime;

        public bool Show => _settings.Show;
    }
}

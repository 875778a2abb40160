/*
 * Starts and restarts a level. Initialize, called by Zenject because the class is IInitializable,
 * resets the building and Captain Stent and starts the defend quest. Restart also resets every
 * enemy spawner and retries the quest instead of starting it.
 */
using _Main.Scripts.Quests;
using CaptainStent;
using Game.Building;
using Zenject;

namespace Game
{
    public class LevelStarter : IInitializable
    {
        private readonly BuildingFacade _buildingFacade;
        private readonly CaptainStentFacade _captainStentFacade;
        private readonly IBuildingDefendQuest _defendQuest;
        private readonly EnemySpawnersComposite _enemySpawnersComposite;

        [Inject]
        public LevelStarter(BuildingFacade buildingFacade, CaptainStentFacade captainStentFacade,
            IBuildingDefendQuest defendQuest, EnemySpawnersComposite enemySpawnersComposite)
        {
            _buildingFacade = buildingFacade;
            _captainStentFacade = captainStentFacade;
            _defendQuest = defendQuest;
            _enemySpawnersComposite = enemySpawnersComposite;
        }

        public void Initialize()
        {
            _buildingFacade.Reset();
            _captainStentFacade.Reset();
            _defendQuest.StartQuest();
        }

        /// <summary>
        /// All resets run before RetryQuest, so the quest resumes with a restored building, cleared
        /// spawners and a reset captain.
        /// </summary>
        public void Restart()
        {
            _buildingFacade.Reset();
            _enemySpawnersComposite.Reset();
            _captainStentFacade.Reset();
            _defendQuest.RetryQuest();
        }
    }
}

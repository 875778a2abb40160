using Game.Building;

namespace Game.Interfaces
{
    public interface IEnemySpawner
    {
        void StartSpawning(BuildingFacade buildingFacade);
        void StopSpawning();
    }
}

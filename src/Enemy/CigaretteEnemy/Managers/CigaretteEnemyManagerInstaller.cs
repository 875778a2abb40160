/*
 * Uses inspector settings to register a fixed-size pool of cigarette enemies, each built in its
 * own subcontainer from a prefab. It also registers two punch-effect pools, told apart by an id
 * type (one for the stent, one for the building), and one shared spawner. A consumer asking for a
 * Punch.Pool picks the stent or the building pool by injecting with the matching id.
 */
using CaptainStent;
using Effects;
using Game;
using Game.Building;
using UnityEngine;
using Zenject;

namespace Enemy.CigaretteEnemy.Managers
{
    public class CigaretteEnemyManagerInstaller : MonoInstaller
    {
        [SerializeField] private Settings _settings;

        public override void InstallBindings()
        {
            // The size comes from NumberOfEnemiesInPool (4 by default). Zenject fixed-size pools
            // throw instead of growing when a spawn is requested past that count.
            Container.BindMemoryPool<CigaretteEnemyFacade, CigaretteEnemyFacade.Pool>()
                .WithFixedSize(_settings.NumberOfEnemiesInPool)
                .FromSubContainerResolve()
                .ByNewPrefab(_settings.EnemyObject.EnemyPrefab)
                .UnderTransformGroup("Cigarettes");

            // Starts with two stent punch effects and adds one instance at a time whenever all are
            // in use.
            Container.BindMemoryPool<Punch, Punch.Pool>()
                .WithInitialSize(2)
                .ExpandByOneAtATime()
                .WithId(typeof(CaptainStentFacade))
                .FromComponentInNewPrefab(_settings.EnemyObject.StentPunchPrefab)
                .UnderTransformGroup("Cigarette/Effects");
            
            // No expansion method is set here, so this pool grows by the library's default policy.
            Container.BindMemoryPool<Punch, Punch.Pool>()
                .WithInitialSize(2)
                .WithId(typeof(BuildingFacade))
                .FromComponentInNewPrefab(_settings.EnemyObject.BuildingPunchPrefab)
                .UnderTransformGroup("Cigarette/Effects");

            Container.BindInterfacesAndSelfTo<CigaretteEnemySpawner>().AsSingle();
            // The float binding is limited to the spawner, so other classes that ask for a float
            // do not receive the spawn interval.
            Container.BindInstance(_settings.EnemyObject.BasicSpawnInterval)
                .WhenInjectedInto<CigaretteEnemySpawner>(); 
        }

        [System.Serializable]
        public class Settings
        {
            [SerializeField] private Enemy _enemyObject;
            [SerializeField] private int _numberOfEnemiesInPool = 4;

            public Enemy EnemyObject => _enemyObject;
            public int NumberOfEnemiesInPool => _numberOfEnemiesInPool;
            
            [System.Serializable]
            public class Enemy
            {
                [SerializeField] private GameObject _enemyPrefab;
                [SerializeField] private GameObject _stentPunchPrefab;
                [SerializeField] private GameObject _buildingPunchPrefab;
                [SerializeField] private float _basicSpawnInterval;

                public GameObject EnemyPrefab => _enemyPrefab;
                public GameObject StentPunchPrefab => _stentPunchPrefab;
                public GameObject BuildingPunchPrefab => _buildingPunchPrefab;
                public float BasicSpawnInterval => _basicSpawnInterval;
            }
        }
    }
}

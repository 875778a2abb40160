/*
 * Sets up a good-food enemy group that uses several sprites. It binds the inspector's sprite array
 * for injection and registers: a pool of cigar enemies built in subcontainers from the prefab, a
 * stent punch pool of 4 that grows by one, a building punch pool of 1, and one spawner that alone
 * receives the spawn interval.
 */
using CaptainStent;
using Effects;
using Enemy.CigaretteEnemy.Managers;
using Enemy.CigarEnemy;
using Game;
using Game.Building;
using UnityEngine;
using Zenject;

namespace Enemy.MultipleSpriteEnemy.Managers
{
    public class MultipleSpriteGoodFoodEnemyManagerInstaller : MonoInstaller
    {
        [SerializeField] private CigaretteEnemyManagerInstaller.Settings _settings;
        [SerializeField] private Sprite[] _enemyImages;

        public override void InstallBindings()
        {
            Container.BindInstance(_enemyImages);
            // The pool size is the literal 15; NumberOfEnemiesInPool from the shared settings is
            // not read here.
            Container.BindMemoryPool<CigarEnemyFacade, CigarEnemyFacade.Pool>()
                .WithFixedSize(15)
                .FromSubContainerResolve()
                .ByNewPrefab(_settings.EnemyObject.EnemyPrefab)
                .UnderTransformGroup("GoodFood");

            Container.BindMemoryPool<Punch, Punch.Pool>()
                .WithInitialSize(4)
                .ExpandByOneAtATime()
                .WithId(typeof(CaptainStentFacade))
                .FromComponentInNewPrefab(_settings.EnemyObject.StentPunchPrefab)
                .UnderTransformGroup("GoodFood/Effects");
            
            Container.BindMemoryPool<Punch, Punch.Pool>()
                .WithInitialSize(1)
                .WithId(typeof(BuildingFacade))
                .FromComponentInNewPrefab(_settings.EnemyObject.BuildingPunchPrefab)
                .UnderTransformGroup("GoodFood/Effects");

            Container.BindInterfacesAndSelfTo<MultipleSpriteGoodFoodEnemySpawner>().AsSingle();
            Container.BindInstance(_settings.EnemyObject.BasicSpawnInterval)
                .WhenInjectedInto<MultipleSpriteGoodFoodEnemySpawner>();
        }
    }
}

/*
 * Junk-food twin of the good-food multiple-sprite installer, with the same bindings and sizes. It
 * binds the sprite array, a 15-slot cigar enemy pool built from the prefab in subcontainers, a
 * stent punch pool of 4 that grows by one, a building punch pool of 1, and one spawner that alone
 * gets the spawn interval.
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
    public class MultipleSpriteJunkFoodEnemyManagerInstaller : MonoInstaller
    {
        [SerializeField] private CigaretteEnemyManagerInstaller.Settings _settings;
        [SerializeField] private Sprite[] _enemyImages;

        public override void InstallBindings()
        {
            // Any class in this container that asks for a Sprite array receives these images.
            Container.BindInstance(_enemyImages);
            Container.BindMemoryPool<CigarEnemyFacade, CigarEnemyFacade.Pool>()
                .WithFixedSize(15)
                .FromSubContainerResolve()
                .ByNewPrefab(_settings.EnemyObject.EnemyPrefab)
                .UnderTransformGroup("JunkFood");

            Container.BindMemoryPool<Punch, Punch.Pool>()
                .WithInitialSize(4)
                .ExpandByOneAtATime()
                .WithId(typeof(CaptainStentFacade))
                .FromComponentInNewPrefab(_settings.EnemyObject.StentPunchPrefab)
                .UnderTransformGroup("JunkFood/Effects");
            
            Container.BindMemoryPool<Punch, Punch.Pool>()
                .WithInitialSize(1)
                .WithId(typeof(BuildingFacade))
                .FromComponentInNewPrefab(_settings.EnemyObject.BuildingPunchPrefab)
                .UnderTransformGroup("JunkFood/Effects");

            Container.BindInterfacesAndSelfTo<MultipleSpriteJunkFoodEnemySpawner>().AsSingle();
            Container.BindInstance(_settings.EnemyObject.BasicSpawnInterval)
                .WhenInjectedInto<MultipleSpriteJunkFoodEnemySpawner>();
        }
    }
}

/*
 * Installs the junk-food counterpart of the cigarette enemy setup and reuses the cigarette
 * installer's Settings type. It registers a fixed-size pool of explodable enemies built in
 * subcontainers from the prefab, two punch-effect pools keyed by the stent and building types, and
 * one spawner that alone receives the spawn interval. Pool sizes and growth match the cigarette
 * installer; only the enemy type, the spawner and the transform group names differ.
 */
using CaptainStent;
using Effects;
using Enemy.CigaretteEnemy.Managers;
using Game;
using Game.Building;
using UnityEngine;
using Zenject;

namespace Enemy.JunkFoodEnemy.Managers
{
    public class JunkFoodEnemyManagerInstaller : MonoInstaller
    {
        [SerializeField] private CigaretteEnemyManagerInstaller.Settings _settings;

        public override void InstallBindings()
        {
            Container.BindMemoryPool<ExplodableEnemyFacade, ExplodableEnemyFacade.Pool>()
                .WithFixedSize(_settings.NumberOfEnemiesInPool)
                .FromSubContainerResolve()
                .ByNewPrefab(_settings.EnemyObject.EnemyPrefab)
                .UnderTransformGroup("JunkFood");

            Container.BindMemoryPool<Punch, Punch.Pool>()
                .WithInitialSize(2)
                .ExpandByOneAtATime()
                .WithId(typeof(CaptainStentFacade))
                .FromComponentInNewPrefab(_settings.EnemyObject.StentPunchPrefab)
                .UnderTransformGroup("JunkFood/Effects");

            Container.BindMemoryPool<Punch, Punch.Pool>()
                .WithInitialSize(2)
                .WithId(typeof(BuildingFacade))
                .FromComponentInNewPrefab(_settings.EnemyObject.BuildingPunchPrefab)
                .UnderTransformGroup("JunkFood/Effects");

            Container.BindInterfacesAndSelfTo<JunkFoodEnemySpawner>().AsSingle();
            Container.BindInstance(_settings.EnemyObject.BasicSpawnInterval)
                .WhenInjectedInto<JunkFoodEnemySpawner>();
        }
    }
}

/*
 * Sets up the good-enemy spawning context. It creates a fixed-size pool of enemies, each built in
 * its own subcontainer from the configured prefab. It adds two punch-effect pools told apart by
 * id. It also binds an OxygenEnemySpawner that receives the basic spawn interval as its float
 * argument. Every value comes from a serialized settings object of the cigarette enemy installer's
 * settings type.
 */
using Enemy.CigarEnemy.Managers;
using Enemy.CigaretteEnemy.Managers;
using Effects;
using Enemy.GoodEnemy;
using Enemy.Installers;
using CaptainStent;
using Enemy.JunkFoodEnemy.Managers;
using Game;
using Game.Building;
using UnityEngine;
using Zenject;

namespace Enemy.GoodEnemy.Managers
{
    public class GoodEnemyManagerInstaller : MonoInstaller
    {
        [SerializeField]
        private CigaretteEnemyManagerInstaller.Settings _settings;


        public override void InstallBindings()
        {
            // With WithFixedSize the pool creates this many enemies up front and does not grow
            // past that count.
            Container.BindMemoryPool<BasicEnemyFacade, BasicEnemyFacade.Pool>()
                .WithFixedSize(_settings.NumberOfEnemiesInPool)
                .FromSubContainerResolve()
                .ByNewPrefab(_settings.EnemyObject.EnemyPrefab)
                .UnderTransformGroup("GoodEnemy");

            // Both punch pools have the same type and differ only by id. Consumers choose one with
            // an Inject Id of CaptainStentFacade or BuildingFacade, as the spawners do.
            Container.BindMemoryPool<Punch, Punch.Pool>()
                     .WithFixedSize(2)
                     .WithId(typeof(CaptainStentFacade))
                     .FromComponentInNewPrefab(_settings.EnemyObject.StentPunchPrefab)
                     .UnderTransformGroup("GoodEnemy/Effects");

            Container.BindMemoryPool<Punch, Punch.Pool>()
                     .WithFixedSize(2)
                     .WithId(typeof(BuildingFacade))
                     .FromComponentInNewPrefab(_settings.EnemyObject.BuildingPunchPrefab)
                     .UnderTransformGroup("GoodEnemy/Effects");
            
            Container.BindInterfacesAndSelfTo<OxygenEnemySpawner>()
                .AsSingle();
            // Limited with WhenInjectedInto so that this bare float is supplied only to the
            // spawner's constructor.
            Container.BindInstance(_settings.EnemyObject.BasicSpawnInterval)
                .WhenInjectedInto<OxygenEnemySpawner>();
        }
    }
}

/*
 * Sets up cigar spawning: a fixed-size pool of cigar enemies, each built in its own sub-container
 * from the enemy prefab, two pools of punch effects told apart by id, and the spawner with its
 * spawn interval.
 */
using Enemy.CigaretteEnemy.Managers;
using UnityEngine;
using Zenject;

namespace Enemy.CigarEnemy.Managers
{
    public class CigarEnemyManagerInstaller : MonoInstaller
    {
        [SerializeField] private CigaretteEnemyManagerInstaller.Settings _settings;

        public override void InstallBindings()
        {
            Container.BindMemoryPool<CigarEnemyFacade, CigarEnemyFacade.Pool>()
                .WithFixedSize(_settings.NumberOfEnemiesInPool)
                .FromSubContainerResolve().ByNewPrefab(_settings.EnemyObject.EnemyPrefab).UnderTransformGroup("Cigars");

            // The type ids keep the two Punch.Pool bindings apart. The stent pool starts at two
            // and grows one item at a time; the building pool starts at two and grows in the
            // default way.
            Container.BindMemoryPool<Effects.Punch, Effects.Punch.Pool>().WithInitialSize(2).ExpandByOneAtATime()
                .WithId(typeof(CaptainStent.CaptainStentFacade))
                .FromComponentInNewPrefab(_settings.EnemyObject.StentPunchPrefab).UnderTransformGroup("Cigars/Effects");
            Container.BindMemoryPool<Effects.Punch, Effects.Punch.Pool>().WithInitialSize(2)
                .WithId(typeof(Game.Building.BuildingFacade))
                .FromComponentInNewPrefab(_settings.EnemyObject.BuildingPunchPrefab)
                .UnderTransformGroup("Cigars/Effects");

            Container.BindInterfacesAndSelfTo<Game.CigarEnemySpawner>().AsSingle();

            // Only the spawner receives this interval value.
            Container.BindInstance(_settings.EnemyObject.BasicSpawnInterval).WhenInjectedInto<Game.CigarEnemySpawner>();
        }
    }
}

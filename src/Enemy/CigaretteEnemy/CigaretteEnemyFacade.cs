/*
 * Facade for smoking enemies, built on ExplodableEnemyFacade with a smoke controller added. Its
 * pool ties smoke and fragments to the pooled lifecycle. On reuse the base reinitialization runs
 * first and smoke is enabled five Update frames later. On despawn smoke goes off before the base
 * cleanup. Fragments are set up before the base handling, both when an item is created and on
 * every spawn.
 */
using Effects;
using Enemy.CigaretteEnemy.Interfaces;
using Enemy.JunkFoodEnemy;
using Game.Building;
using UniRx;
using UnityEngine;
using Zenject;

namespace Enemy.CigaretteEnemy
{
    public class CigaretteEnemyFacade : ExplodableEnemyFacade
    {
        /// <summary>
        /// Protected so that the cigar facade and its pool can switch smoke on and off.
        /// </summary>
        protected ISmokeController _smokeController;

        [Inject]
        public void Construct(EnemyController enemyController, StateManager stateManager,
            ISmokeController smokeController, IFragmentsManager fragmentsManager)
        {
            base.Construct(enemyController,stateManager,fragmentsManager);
            _smokeController = smokeController;
        }
        
        public new class Pool : Pool<CigaretteEnemyFacade>
        {
            protected override void Reinitialize(Vector3 startPosition, BuildingFacade buildingFacade,
                Punch.Pool stentCollisionEffect, Punch.Pool buildingCollisionEffect, CigaretteEnemyFacade item)
            {
                base.Reinitialize(startPosition, buildingFacade, stentCollisionEffect, buildingCollisionEffect, item);
                
                // Smoke is enabled five frames later rather than in this same call.
                Observable.TimerFrame(5, FrameCountType.Update).Subscribe(_ => item._smokeController.EnableSmoke(true));
            }

            protected override void OnDespawned(CigaretteEnemyFacade item)
            {
                item._smokeController.EnableSmoke(false);
                base.OnDespawned(item);
            }

            protected override void OnSpawned(CigaretteEnemyFacade item)
            {
                item._fragmentsManager.SetupFragments();
                base.OnSpawned(item);
            }

            protected override void OnCreated(CigaretteEnemyFacade item)
            {
                item._fragmentsManager.SetupFragments();
                base.OnCreated(item);
            }
        }
    }
}

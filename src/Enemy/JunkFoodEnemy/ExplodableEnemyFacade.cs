/*
 * Extends the enemy facade with a fragments manager, injected together with the controller and
 * state manager. Its pool sets up fragments both when an instance is first created and on every
 * spawn, before calling the base pool handler. Each instance therefore has fragments that exist
 * and sit in their reset positions.
 */
using Enemy.CigaretteEnemy.Interfaces;
using Zenject;

namespace Enemy.JunkFoodEnemy
{
    public class ExplodableEnemyFacade : EnemyFacade
    {
        protected IFragmentsManager _fragmentsManager;
        [Inject]
        public void Construct(EnemyController enemyController, StateManager stateManager, IFragmentsManager fragmentsManager)
        {
            base.Construct(enemyController, stateManager);
            _fragmentsManager = fragmentsManager;
        }
        
        public class Pool : Pool<ExplodableEnemyFacade>
        {
            protected override void OnSpawned(ExplodableEnemyFacade item)
            {
                item._fragmentsManager.SetupFragments();
                base.OnSpawned(item);
            }

            protected override void OnCreated(ExplodableEnemyFacade item)
            {
                item._fragmentsManager.SetupFragments();
                base.OnCreated(item);
            }
        }
    }
}

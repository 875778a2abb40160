/*
 * Dead state for the good enemy. On entry it takes one health point from the controller's
 * building, hides and despawns the enemy, and adds one to the shared killed-enemy counter.
 * Arguments such as the contact point are not used.
 */
using Enemy.Interfaces;

namespace Enemy.GoodEnemy.States
{
    public class GoodEnemyDeadState : IState
    {
        private readonly EnemyController _enemyController;
        private readonly BasicEnemyFacade.Pool _pool;
        private readonly BasicEnemyFacade _basicEnemyFacade;
        private readonly EnemyManagerModel _enemyManager;

        public GoodEnemyDeadState(EnemyController enemyController,
                                  BasicEnemyFacade.Pool pool,
                                  BasicEnemyFacade basicEnemyFacade,
                                  EnemyManagerModel enemyManager)
        {
            _enemyController = enemyController;
            _pool = pool;
            _basicEnemyFacade = basicEnemyFacade;
            _enemyManager = enemyManager;
        }

        public void EnterState(object[] args = null)
        {
            // Destroying a good enemy costs the building one health point. A good enemy that
            // reaches the building only despawns.
            _enemyController.BuildingFacade.TakeDamage(1);
            _basicEnemyFacade.gameObject.SetActive(false);
            _pool.Despawn(_basicEnemyFacade);
            // Incremented through the reactive Value, so subscribers to the counter are told about
            // the new count.
            _enemyManager.NumberOfKilledEnemies.Value++;
        }
        
        public void ExitState(){ }

        public void Update(){ }

        public void FixedUpdate(){ }

        public void OnCollision(UnityEngine.Collision2D other){ }
    }
}

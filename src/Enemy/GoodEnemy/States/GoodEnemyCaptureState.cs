/*
 * Capture state for the good enemy. Entering it hides the enemy and returns it to its pool, and
 * any arguments are ignored. The other hooks do nothing.
 */
using Enemy.Interfaces;

namespace Enemy.GoodEnemy.States
{
    public class GoodEnemyCaptureState : IState
    {
        private readonly BasicEnemyFacade.Pool _pool;
        private readonly BasicEnemyFacade _basicEnemyFacade;

        public GoodEnemyCaptureState(BasicEnemyFacade.Pool pool,
                                     BasicEnemyFacade basicEnemyFacade)
        {
            _pool = pool;
            _basicEnemyFacade = basicEnemyFacade;
        }

        public void EnterState(object[] args = null)
        {
            // Deactivated first so the enemy disappears before it goes back to the pool.
            _basicEnemyFacade.gameObject.SetActive(false);
            _pool.Despawn(_basicEnemyFacade);
        }
        
        public void ExitState(){ }

        public void Update(){ }

        public void FixedUpdate(){ }

        public void OnCollision(UnityEngine.Collision2D other){ }
    }
}

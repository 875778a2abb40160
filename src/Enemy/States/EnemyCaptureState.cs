/*
 * Capture state for regular enemies. When entered with arguments, it takes the first one as the
 * building, removes one health point from it, and despawns the enemy through the injected
 * despawner. When entered with null arguments, it does nothing.
 */
using Enemy.Interfaces;
using Game.Building;
using ModestTree;

namespace Enemy.States
{
    public class EnemyCaptureState : IState
    {
        private readonly IDespawnable _despawner;

        private BuildingFacade _buildingFacade;

        public EnemyCaptureState(IDespawnable despawner)
        {
            _despawner = despawner;
        }

        public void EnterState(object[] args = null)
        {
            if (args != null)
            {
                // The assert catches a missing building. An argument of another type would throw
                // at the cast on the next line.
                Assert.IsNotNull(args[0]);
                _buildingFacade = (BuildingFacade)args[0];

                _buildingFacade.TakeDamage(1);
                _despawner.Despawn();
            }
        }
        
        public void ExitState(){ }

        public void Update(){ }

        public void FixedUpdate(){ }

        public void OnCollision(UnityEngine.Collision2D other){ }
    }
}

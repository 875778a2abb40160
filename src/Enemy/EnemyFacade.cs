/*
 * Exposes an enemy's controller and state manager on its GameObject. It also provides a generic
 * memory pool that resets the enemy for a new target on every spawn: physics on, velocity zero,
 * the given start position, the target building and its transform, both collision-effect pools,
 * and then the Idle state.
 */
using Game.Building;
using UnityEngine;
using Zenject;

namespace Enemy
{
    public class EnemyFacade : MonoBehaviour
    {
        private EnemyController _enemyController;
        private StateManager _stateManager;
        
        public EnemyController Controller => _enemyController;
        
        /// <summary>
        /// Writes through the model, so the renderer updates via the controller's sprite
        /// subscription.
        /// </summary>
        public void SetSprite(Sprite sprite)
        {    
            _enemyController.CurrentSprite = sprite;
        }
        
        [Inject]
        public virtual void Construct(EnemyController enemyController, StateManager stateManager)
        {
            _enemyController = enemyController;
            _stateManager = stateManager;
        }

        public class Pool<T>
            : MonoMemoryPool<Vector3, BuildingFacade, Effects.Punch.Pool, Effects.Punch.Pool, T>
            where T : EnemyFacade
        {
            protected override void Reinitialize(Vector3 startPosition, BuildingFacade buildingFacade,
                Effects.Punch.Pool stentCollisionEffect, Effects.Punch.Pool buildingCollisionEffect, T item)
            {
                item.Controller.SimulatingPhysics = true;
                item.Controller.Velocity = Vector2.zero;
                item.Controller.Position = startPosition;
                item.Controller.BuildingFacade = buildingFacade;
                // The target transform is taken from the building, so after a spawn both always
                // refer to the same object.
                item.Controller.TargetTransform = buildingFacade.transform;
                item.Controller.BuildingCollisionsPool = buildingCollisionEffect;
                item.Controller.StentCollisionsPool = stentCollisionEffect;

                item._stateManager.ChangeState(global::States.Idle);
            }
        }
    }
}

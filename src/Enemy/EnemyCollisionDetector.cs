/*
 * Forwards every 2D collision that enters this enemy's collider to an injected signal carrying the
 * Collision2D. Handlers subscribe to the signal rather than to this MonoBehaviour.
 */
using UnityEngine;
using Zenject;

namespace Enemy
{
    public class EnemyCollisionDetector : MonoBehaviour
    {
        private CollisionDetectedSignal _collisionDetectedSignal;
   
        [Inject]
        public void Construct(CollisionDetectedSignal collisionDetectedSignal)
        {
            _collisionDetectedSignal = collisionDetectedSignal;
        }

        private void OnCollisionEnter2D(Collision2D other)
        {
            _collisionDetectedSignal.Fire(other);
        }

        public class CollisionDetectedSignal : Signal<Collision2D, CollisionDetectedSignal>
        {
        }
    }
}

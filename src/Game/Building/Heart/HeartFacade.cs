/*
 * Pooled heart icon that passes activation on to its HeartController.
 */
using UnityEngine;
using Zenject;

namespace Game.Building.Heart
{
    public class HeartFacade : MonoBehaviour
    {
        public class Pool : MonoMemoryPool<HeartFacade>
        {
            /// <summary>
            /// A heart taken from the pool may have been left faded, so it is set back to full each
            /// time it is reused.
            /// </summary>
            protected override void Reinitialize(HeartFacade item)
            {
                item._heartController.Activate(true);
            }
        }

        private HeartController _heartController;

        [Inject]
        public void Construct(HeartController heartController)
        {
            _heartController = heartController;
        }
        
        public void Activate(bool isActive)
        {
            _heartController.Activate(isActive);
        }
    }
}

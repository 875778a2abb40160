/*
 * Idle state for Captain Stent. Entering it hides the fist sprite, which Movement's EnterState
 * shows again, and the other callbacks do nothing.
 */
using Enemy;
using UnityEngine;
using Zenject;

namespace CaptainStent.States
{
    public class Idle : IState
    {
        private readonly Movement.Settings _settings;

        [Inject]
        public Idle(Movement.Settings settings)
        {
            _settings = settings;
        }

        public void EnterState(object[] args = null)
        {
            // Unlike Movement.EnterState, this does not check the renderer for null before using
            // it.
            _settings.FistSpriteRenderer.enabled = false;
        }      
        
        public void ExitState()
        {
        }

        public void Update()
        {
        }

        public void FixedUpdate()
        {
        }

        public void OnCollision(Collision2D other)
        {
        }
    }
}

/*
 * State contract: enter with optional arguments, update, fixed update, collisions, exit.
 */
using UnityEngine;

namespace Enemy
{
    public interface IState
    {
        void EnterState(object[] args = null);
        void ExitState();
        void Update();
        void FixedUpdate();
        void OnCollision(Collision2D other);
    }
}

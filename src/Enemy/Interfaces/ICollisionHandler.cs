/*
 * Declares a callback that receives a Unity 2D collision to handle.
 */
using UnityEngine;

namespace Enemy.Interfaces
{
    public interface ICollisionHandler
    {
        void OnCollision(Collision2D collision);
    }
}

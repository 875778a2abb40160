/*
 * Logs a console message whenever another 2D collider enters this object's trigger.
 */
using Enemy;
using UnityEngine;
using Zenject;

namespace CaptainStent
{
    public class CollisionDetector : MonoBehaviour
    {
        private void OnTriggerEnter2D(Collider2D other)
        {
            Debug.Log("Collided");
        }
    }
}

/*
 * Idle state. On entry it starts a half-second DOTween tween that eases the enemy's velocity from
 * its current value to zero. Nothing else happens while the enemy is idle.
 */
using Enemy.Interfaces;
using UnityEngine;
using DG.Tweening;

namespace Enemy.States
{
    public class EnemyIdleState : IState
    {
        private readonly EnemyController _enemyController;

        public EnemyIdleState(EnemyController enemyController)
        {
            _enemyController = enemyController;
        }
        
        public void EnterState(object[] args = null)
        {
            // The getter and setter lambdas let DOTween read and write the controller's Velocity
            // property on each tween update.
            DOTween.To(() => _enemyController.Velocity,
                           y => _enemyController.Velocity = y,
                           Vector2.zero,
                           0.5f);
        }

        public void ExitState(){ }

        public void Update(){ }

        public void FixedUpdate(){ }

        public void OnCollision(Collision2D other){ }
    }
}

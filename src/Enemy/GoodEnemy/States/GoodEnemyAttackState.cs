/*
 * Attack behaviour for the good enemy. It reuses the base movement and the tag-based collision
 * dispatch, and changes only which of its own states each collision leads to.
 */
using Enemy.Installers;
using Enemy.States;
using UnityEngine;
using Zenject;

namespace Enemy.GoodEnemy.States
{
    public class GoodEnemyAttackState : EnemyAttackState
    {
        /// <summary>
        /// These values are indices into the StateManager's state list (Attack 0, Capture 1, Dead
        /// 2), so this enemy's list must be ordered to match.
        /// </summary>
        public enum GoodEnemyStates
        {
            Attack,
            Capture,
            Dead
        }

        public GoodEnemyAttackState(
            EnemyController enemyController, 
            Settings settings, 
            EnemyDeadState.Settings deadStateSettings, 
            StateManager stateManager,
            EnemyInstaller.Settings enemySettings) 
            : base(enemyController, settings, deadStateSettings, stateManager,enemySettings)
        {
        }
        
        public override void OnStentCollision(Collision2D collision)
        {
            // Physics is switched off before the state changes, so the enemy stops colliding. The
            // first contact point is passed to the dead state and is also where the Stent hit
            // effect appears.
            _enemySettings.Rigidbody2D.simulated = false;
            StateManager.ChangeState((int)GoodEnemyStates.Dead, new object[] { collision.contacts[0].point });
            _enemyController.StentCollisionsPool.Spawn(collision.contacts[0].point, 0.4f);
        }

        public override void OnBaseCollision(Collision2D collision)
        {
            // Reaching the building switches to Capture and passes the building facade along. The
            // building hit effect is spawned one unit lower in z than the building.
            StateManager.ChangeState((int)GoodEnemyStates.Capture, new object[] { _enemyController.BuildingFacade });
            _enemyController.BuildingCollisionsPool.Spawn(_enemyController.BuildingFacade.transform.position + Vector3.back, 1f);
        }
    }
}

/*
 * Defines attack behaviour for enemies. On entry the abstract base switches to the attacking
 * sprite and sends the enemy toward its target. On every fixed step it spins the enemy and re-aims
 * its velocity, and it routes collisions by tag to two abstract hooks. EnemyAttackState fills in
 * those hooks for regular enemies: a Stent hit leads to Dead and reaching the Base leads to
 * Capture. Each change goes through the injected StateManager and spawns a pooled hit effect.
 */
using Enemy.CigaretteEnemy.Interfaces;
using Enemy.Installers;
using Enemy.States;
using UnityEngine;
using Zenject;

namespace Enemy.States
{
    public abstract class AbstractEnemyAttackState : IState
    {
        /// <summary>
        /// Speeds set in the inspector. RotationSpeed is in degrees per second, because Rotate
        /// wraps it at 360. MovementSpeed is the length of the velocity vector.
        /// </summary>
        [System.Serializable]
        public class Settings
        {
            [SerializeField]
            private float _rotationSpeed;

            [SerializeField]
            private float _movementSpeed;

            public float RotationSpeed => _rotationSpeed;

            public float MovementSpeed => _movementSpeed;
        }
        
        protected readonly EnemyController _enemyController;
        protected readonly Settings _settings;
        protected readonly EnemyDeadState.Settings _deadStateSettings;


        
        private Vector3 _initialPosition;

        [Inject]
        protected AbstractEnemyAttackState(
            EnemyController enemyController, 
            Settings settings,
            EnemyDeadState.Settings deadStateSettings)
        {
            _enemyController = enemyController;
            _settings = settings;
            _deadStateSettings = deadStateSettings;
        }
        
        public virtual void EnterState(object[] args = null)
        {
            // The sprite changes only when an attacking sprite is set, so enemies without one keep
            // their current sprite.
            if (_deadStateSettings.AttackingSprite != null)
                _enemyController.CurrentSprite = _deadStateSettings.AttackingSprite;

            // The direction to the target is normalized and then scaled by speed. For example, a
            // target at (3,4) from an enemy at the origin with speed 2 gives a velocity of
            // (1.2,1.6).
            _enemyController.Velocity = ((Vector2)_enemyController.TargetTransform.position - _enemyController.Position).normalized * _settings.MovementSpeed;
        }

        public virtual void ExitState()
        {
        }

        public virtual void Update(){}

        /// <summary>
        /// Runs on the physics tick. Re-aiming each step brings the enemy back on course after a
        /// push or if the target moves.
        /// </summary>
        public virtual void FixedUpdate()
        {
            Rotate();
            MoveTowardsBase();
        }
        
        /// <summary>
        /// Only colliders tagged Stent or Base lead anywhere; all other collisions are ignored.
        /// </summary>
        public virtual void OnCollision(Collision2D collision)
        {
            if (collision.collider.CompareTag("Stent"))
                OnStentCollision(collision);
            else if (collision.collider.CompareTag("Base"))
                OnBaseCollision(collision);
        }

        public abstract void OnStentCollision(Collision2D collision);
        
        public abstract void OnBaseCollision(Collision2D collision);

        private void Rotate()
        {
            // Adds RotationSpeed times the step time and wraps at 360. For example, 350 + 90*0.2 =
            // 368, which becomes 8. Inside FixedUpdate, Time.deltaTime returns the fixed step.
            _enemyController.Rotation = (_enemyController.Rotation + _settings.RotationSpeed * Time.deltaTime) % 360;
        }

        private void MoveTowardsBase()
        {
            _enemyController.Velocity = ((Vector2)_enemyController.TargetTransform.position - _enemyController.Position).normalized * _settings.MovementSpeed;
        }
    }

    public partial class EnemyAttackState : AbstractEnemyAttackState
    {
        protected readonly EnemyController _enemyController;
        /// <summary>
        /// Used by the collision hooks to switch this enemy's state.
        /// </summary>
        protected readonly StateManager StateManager;
        protected readonly EnemyInstaller.Settings _enemySettings;


        private Vector3 _initialPosition;
        
        [Inject]
        public EnemyAttackState(EnemyController enemyController,
                                AbstractEnemyAttackState.Settings settings,
                                EnemyDeadState.Settings deadStateSettings,
                                StateManager stateManager,
                                EnemyInstaller.Settings enemySettings) 
                                : base(enemyController, settings, deadStateSettings)
        {
            _enemyController = enemyController;
            StateManager = stateManager;
            _enemySettings = enemySettings;
        }
        
        public override void OnStentCollision(Collision2D collision)
        {
            // Physics is turned off first, so no more collisions reach the state machine while the
            // dead state runs. The first contact point is both the dead state's argument and the
            // place where the Stent hit effect appears.
            _enemySettings.Rigidbody2D.simulated = false;
            StateManager.ChangeState((int)EnemyStates.Dead, new object[] { collision.contacts[0].point});
            _enemyController.StentCollisionsPool.Spawn(collision.contacts[0].point, 0.4f);
        }

        public override void OnBaseCollision(Collision2D collision)
        {
            // Passes the building facade, which EnemyCaptureState takes from args[0] to apply
            // damage. The hit effect goes one unit lower in z than the building.
            StateManager.ChangeState((int)EnemyStates.Capture, new object[] { _enemyController.BuildingFacade });
            _enemyController.BuildingCollisionsPool.Spawn(_enemyController.BuildingFacade.transform.position + Vector3.back, 1f);
        }
    }
}

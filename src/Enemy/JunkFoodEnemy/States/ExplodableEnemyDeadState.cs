/*
 * Runs an explodable enemy's death. Entering the state swaps in the dead sprite when one is
 * configured, breaks the Explodable into fragments and applies an explosion force at a point. Two
 * seconds later it despawns the enemy and raises the shared kill count, which is what notifies
 * kill listeners. The other state callbacks do nothing.
 */
using System;
using Enemy.CigaretteEnemy;
using Enemy.Interfaces;
using Enemy.States;
using UnityEngine;
using UniRx;

namespace Enemy.JunkFoodEnemy.States
{
    public class ExplodableEnemyDeadState : IState
    {
        private readonly EnemyDeadState.Settings _settings;
        private readonly CigaretteEnemyFacade.Pool _pool;
        private readonly Explodable _explodable;
        private readonly ExplosionForce _explosionForce;
        private readonly EnemyController _enemyController;
        private readonly IDespawnable _despawner;
        private readonly EnemyManagerModel _enemyManager;

        public ExplodableEnemyDeadState(EnemyDeadState.Settings settings,
            Explodable explodable, 
            ExplosionForce explosionForce, EnemyController enemyController, IDespawnable despawner,
            EnemyManagerModel enemyManager)
        {
            _settings = settings;
            _explodable = explodable;
            _explosionForce = explosionForce;
            _enemyController = enemyController;
            _despawner = despawner;
            _enemyManager = enemyManager;
        }

        public virtual void EnterState(object[] args = null)
        {
            if (_settings.DeadSprite != null)
            {
                _enemyController.CurrentSprite = _settings.DeadSprite;
            }

            // For an inactive object the state stops here, skipping the explosion, the despawn and
            // the kill count.
            if (!_explodable.gameObject.activeInHierarchy)
            {
                return;
            }

            try
            {
                _explodable.explode();

                // A hit point may be passed as the first argument. Without arguments, the enemy's
                // current position is the explosion center.
                var position = args != null ? (Vector2) args[0] : _enemyController.Position;
                _explosionForce.doExplosion(position);
            }
            catch (Exception e)
            {
                // Exceptions from exploding or from the cast are only logged, so the despawn timer
                // below is still scheduled.
                Debug.Log(e);
            }

            Observable.Timer(TimeSpan.FromSeconds(2)).Subscribe(_ =>
            {
                _despawner.Despawn();
                _enemyManager.NumberOfKilledEnemies.Value++;
            });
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

/*
 * Dead state for smoking enemies. It switches the smoke off and then hands over to the base dead
 * state, which was built with the explodable, explosion force, despawner and enemy manager. Its
 * Settings also hold the attacking sprite that the attack state reads, so one serialized block
 * serves both states.
 */
using System;
using Enemy.CigaretteEnemy.Interfaces;
using Enemy.Interfaces;
using Enemy.JunkFoodEnemy.States;
using UnityEngine;

namespace Enemy.States
{
    public class EnemyDeadState : ExplodableEnemyDeadState
    {
        private readonly ISmokeController _smokeController;
        
        /// <summary>
        /// Both sprites are set in the inspector. If AttackingSprite is left null, the attack state
        /// keeps the enemy's current sprite.
        /// </summary>
        [Serializable]
        public class Settings
        {
            [SerializeField]
            private Sprite _deadSprite;

            [SerializeField]
            private Sprite _attackingSprite;

            public Sprite DeadSprite => _deadSprite;

            public Sprite AttackingSprite => _attackingSprite;
        }
    
        public EnemyDeadState(Settings settings, 
                              ISmokeController smokeController,
                              Explodable explodable, 
                              ExplosionForce explosionForce,
                              EnemyController enemyController, 
                              IDespawnable despawner,
                              EnemyManagerModel enemyManager)
            : base(settings, explodable, explosionForce, enemyController, despawner, enemyManager)
        {
            _smokeController = smokeController;
        }

        public override void EnterState(object[] args = null)
        {
            // The smoke is turned off first, and the base then handles the rest of the death.
            _smokeController.EnableSmoke(false);
            base.EnterState(args);
        }
    }
}

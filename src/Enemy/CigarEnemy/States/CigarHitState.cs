/*
 * Knockback after a stent hit. The collider stays off while this state is active, the velocity is
 * reversed and boosted, and it is then eased to zero before the enemy returns to Attack. Rotation
 * continues in FixedUpdate.
 */
using DG.Tweening;
using Enemy.Installers;
using Enemy.States;
using UniRx;
using UnityEngine;

namespace Enemy.CigarEnemy.States
{
	public class CigarHitState : IState
	{
		private readonly EnemyController _enemyController;
		private readonly EnemyInstaller.Settings _enemySettings;
		private readonly StateManager _stateManager;
		private readonly AbstractEnemyAttackState.Settings _settings;

		public CigarHitState(EnemyController enemyController,
			EnemyInstaller.Settings enemySettings,
			StateManager stateManager, AbstractEnemyAttackState.Settings settings)
		{
			_enemyController = enemyController;
			_enemySettings = enemySettings;
			_stateManager = stateManager;
			_settings = settings;
		}

		public void EnterState(object[] args = null)
		{
			_enemySettings.Collider2D.enabled = false;
			// Example: a velocity of (0, -3) with movement speed 2 becomes (0, -1) × -8 × 2 = (0,
			// 16). A zero velocity stays zero.
			_enemyController.Velocity = _enemyController.Velocity.normalized * -8f * _settings.MovementSpeed;

			// After 0.1 s, the velocity is tweened to zero over 0.5 s. Only when that tween
			// finishes does the enemy go back to Attack.
			Observable.Timer(System.TimeSpan.FromSeconds(0.1f)).Subscribe(x =>
				DOTween.To(
					() => _enemyController.Velocity,
					y => _enemyController.Velocity = y,
					Vector2.zero, 0.5f).OnComplete(() => { _stateManager.ChangeState((int)EnemyAttackState.EnemyStates.Attack); })
			);
		}

		public void ExitState()
		{
			// The collider is turned back on at exit, so the enemy can be hit again in the next
			// state.
			_enemySettings.Collider2D.enabled = true;
		}

		public void Update()
		{
		}

		private void Rotate()
		{
			// Modulo 360 wraps the angle, so 350 plus a 20 degree step gives 10.
			_enemyController.Rotation =
				(_enemyController.Rotation + _settings.RotationSpeed * Time.deltaTime) %
				360f;
		}

		public void FixedUpdate()
		{
			Rotate();
		}

		public void OnCollision(Collision2D other)
		{
		}
	}
}

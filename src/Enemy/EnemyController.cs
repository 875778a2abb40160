/*
 * Acts as one enemy's runtime adapter. Its property setters write either into the Rigidbody2D and
 * Transform from the installer settings or into the reactive EnemyModel. Initialize turns model
 * changes into scene updates: rotation goes to the rotation handler and sprites go to the
 * SpriteRenderer. It also routes collisions to the collision handler and the pause signal to the
 * stop listener. Initialize must run before model writes show on screen, and Dispose detaches both
 * signal handlers.
 */
using System;
using Enemy.Installers;
using Enemy.Interfaces;
using Game.Building;
using UnityEngine;
using UniRx;
using Zenject;

namespace Enemy
{
    public class EnemyController : IInitializable, IDisposable
    {
        private readonly EnemyModel _enemyModel;
        private readonly IRotationHandler _rotationHandler;
        private EnemyCollisionDetector.CollisionDetectedSignal _collisionDetectedSignal;
        private readonly ICollisionHandler _collisionHandler;
        private readonly EnemyInstaller.Settings _settings;
        private PauseGameSignal _pauseGameSignal;
        private readonly IStopListener _stopListener;
        /// <summary>
        /// Holds the last velocity set through the property. The getter returns this copy rather
        /// than the rigidbody's live velocity, so changes made by physics are not reflected.
        /// </summary>
        private Vector2 _velocity;

        [Inject]
        public EnemyController(EnemyModel enemyModel, IRotationHandler rotationHandler,
            EnemyCollisionDetector.CollisionDetectedSignal collisionDetectedSignal, ICollisionHandler collisionHandler,
            EnemyInstaller.Settings settings, PauseGameSignal pauseGameSignal, IStopListener stopListener)
        {
            _enemyModel = enemyModel;
            _rotationHandler = rotationHandler;
            _collisionDetectedSignal = collisionDetectedSignal;
            _collisionHandler = collisionHandler;
            _settings = settings;
            _pauseGameSignal = pauseGameSignal;
            _stopListener = stopListener;
        }

        public Vector2 Velocity
        {
            get { return _velocity; }
            set
            {
                _velocity = value;
                _settings.Rigidbody2D.velocity = value;
            }
        }


        public Vector2 Position
        {
            get { return _settings.Transform.position; }
            set { _settings.Transform.position = value; }
        }

        public BuildingFacade BuildingFacade
        {
            get { return _enemyModel.BuildingFacade; }
            set { _enemyModel.BuildingFacade = value; }
        }

        public Transform TargetTransform
        {
            get { return _enemyModel.TargetTransform; }
            set { _enemyModel.TargetTransform = value; }
        }

        /// <summary>
        /// Writing here only updates the model. The transform turns through the subscription made
        /// in Initialize.
        /// </summary>
        public float Rotation
        {
            get { return _enemyModel.Rotation.Value; }
            set { _enemyModel.Rotation.Value = value; }
        }

        public bool SimulatingPhysics
        {
            get { return _settings.Rigidbody2D.simulated; }
            set { _settings.Rigidbody2D.simulated = value; }
        }

        public Sprite CurrentSprite
        {
            get { return _enemyModel.CurrentSprite.Value; }
            set { _enemyModel.CurrentSprite.Value = value; }
        }

        public Effects.Punch.Pool StentCollisionsPool
        {
            get { return _enemyModel.StentCollisionEffect; }
            set { _enemyModel.StentCollisionEffect = value; }
        }

        public Effects.Punch.Pool BuildingCollisionsPool
        {
            get { return _enemyModel.BaseCollisionEffect; }
            set { _enemyModel.BaseCollisionEffect = value; }
        }

        public void Initialize()
        {
            // A ReactiveProperty pushes its current value on subscribe, so the stored rotation
            // (initially 0) is applied at once.
            _enemyModel.Rotation.Subscribe(_rotationHandler.RotateToAngle);

            _enemyModel.CurrentSprite.Subscribe(x =>
            {
                // Null is skipped, so the model's initial null sprite does not clear the sprite
                // already on the renderer.
                if (x != null)
                {
                    _settings.SpriteRenderer.sprite = x;
                }
            });

            _collisionDetectedSignal += _collisionHandler.OnCollision;
            _pauseGameSignal += _stopListener.OnStop;
        }

        public void Dispose()
        {
            if (_collisionDetectedSignal.HasHandler)
            {
                _collisionDetectedSignal -= _collisionHandler.OnCollision;
            }

            if (_pauseGameSignal.HasHandler)
            {
                _pauseGameSignal -= _stopListener.OnStop;
            }
        }
    }
}

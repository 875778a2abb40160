/*
 * Base for timed enemy spawners. Initialize measures the screen through the main camera and
 * subscribes to every frame. Once StartSpawning supplies a building, each frame adds to the
 * elapsed time and calls SpawnItem once more than TimeSpan has passed. Spawn points lie on a
 * circle around the screen centre that passes through the corners, at an angle each subclass
 * chooses. StopSpawning halts the timer and despawns everything, and Dispose ends the frame
 * subscription.
 */
using System;
using Enemy;
using UniRx;
using UnityEngine;
using Zenject;
using Game.Interfaces;
using Game.Building;

namespace Game
{
    public abstract class AbstractEnemySpawner<TItem> : IEnemySpawner, ITimeSpanManager, IInitializable, IDisposable where TItem : EnemyFacade
    {
        
        protected Vector3 ScreenCenter;
        /// <summary>
        /// The distance from the screen centre to a corner. A point at this radius therefore lies
        /// on or outside the visible area.
        /// </summary>
        private float _radius;
        protected Vector3 LeftBottomCorner;
        private bool _isSpawning;
        private float _timeSpan;
        private BuildingFacade _buildingFacade;
        /// <summary>
        /// TimeSpan is reset to this value every time spawning starts, so a change made through
        /// TimeSpan lasts only until the next StartSpawning.
        /// </summary>
        protected float StartTimeSpanValue;
        private float _elapsed;
        private IDisposable _updateSubscription;

        public abstract TItem SpawnItem(BuildingFacade buildingFacade);

        public abstract void DespawnAll();

        public abstract float GetAngle();

        [Inject]
        protected AbstractEnemySpawner(float startTimeSpan)
        {
            StartTimeSpanValue = startTimeSpan;
        }

        public void StartSpawning(BuildingFacade buildingFacade)
        {
            _timeSpan = StartTimeSpanValue;
            _buildingFacade = buildingFacade;
            // Setting elapsed to the full span makes the first enemy appear on the first frame
            // after spawning starts, not one interval later.
            _elapsed = _timeSpan;
            _isSpawning = true;
        }

        public virtual void StopSpawning()
        {
            _isSpawning = false;
            DespawnAll();
        }
        
        public float TimeSpan
        {
            get => _timeSpan;
            set => _timeSpan = value;
        }
        
        public float StartTimeSpan => StartTimeSpanValue;
        
        public void Initialize()
        {
            var mainCamera = Camera.main;
            // Viewport points (0,0) and (0.5,0.5) at the near clip plane give the world
            // bottom-left corner and centre. For an orthographic camera of size 5 at the origin
            // with a 16:9 aspect, the corner is about (-8.9,-5) and the radius about 10.2.
            LeftBottomCorner = mainCamera.ViewportToWorldPoint(new Vector3(0.0f, 0.0f, mainCamera.nearClipPlane));
            ScreenCenter = mainCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, mainCamera.nearClipPlane));
            _radius = (ScreenCenter - LeftBottomCorner).magnitude;

            _updateSubscription = Observable.EveryUpdate()
                      .Subscribe(_ =>
                       {
                           // Nothing spawns before StartSpawning, after StopSpawning, or while no
                           // building is set.
                           if (!_isSpawning || _buildingFacade == null)
                               return;
                           
                           _elapsed += Time.deltaTime;
                           // Elapsed time must exceed the span. For example, a span of 2 with 0.5
                           // s frames spawns on the fifth frame after a reset, at 2.5 s. Resetting
                           // to zero drops the overshoot.
                           if (_elapsed <= _timeSpan)
                               return;
                           
                           _elapsed = 0f;
                           SpawnItem(_buildingFacade);
                       });
        }

        public void Dispose()
        {
            _updateSubscription?.Dispose();
        }

        public virtual Vector3 GetNewStartPosition()
        {
            float angle = GetAngle();
            
            // The angle is in radians, as Mathf.Cos and Mathf.Sin expect. The direction has z of
            // 0, so spawns keep the screen centre's z.
            var dir = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle));

            var newPos = ScreenCenter + dir * _radius;

            return newPos;
        }
    }
}

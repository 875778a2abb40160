/*
 * Base bindings for an enemy's container. Settings holds the inspector references to the enemy's
 * transform, sprite, rigidbody and collider. Each enemy gets its own model, controller (also run
 * as initializable and disposable), rotation handler, state manager and stop listener, plus a
 * collision signal and a change-state signal.
 */
using System;
using Enemy.Interfaces;
using Enemy.States;
using Misc;
using UnityEngine;
using Zenject;

namespace Enemy.Installers
{
    public class EnemyInstaller : MonoInstaller
    {
        [Serializable]
        public class Settings
        {
            [SerializeField] private Transform _transform;
            [SerializeField] private SpriteRenderer _spriteRenderer;
            [SerializeField] private Rigidbody2D _rigidbody2D;
            [SerializeField] private Collider2D _collider2D;

            public Transform Transform => _transform;

            public SpriteRenderer SpriteRenderer => _spriteRenderer;

            public Rigidbody2D Rigidbody2D => _rigidbody2D;

            public Collider2D Collider2D => _collider2D;
        }
        
        [SerializeField] private Settings _settings;
        
        public override void InstallBindings()
        {
            Container.BindInstance(_settings);
            
            Container.Bind<EnemyModel>().AsSingle();
            Container.Bind<IInitializable>().To<EnemyController>().AsSingle();
            Container.Bind<IDisposable>().To<EnemyController>().AsSingle();
            Container.Bind<EnemyController>().AsSingle();
            Container.Bind<IRotationHandler>().To<EnemyRotationHandler>().AsSingle();

            Container.DeclareSignal<EnemyCollisionDetector.CollisionDetectedSignal>();
            
            Container.BindInterfacesAndSelfTo<StateManager>().AsSingle();
            Container.DeclareSignal<EnemyChangeStateSignal>();
            // Firing EnemyChangeStateSignal with a state index calls ChangeState on this
            // container's StateManager, so other objects can switch states without holding a
            // reference to it.
            Container.BindSignal<Ref<int>, EnemyChangeStateSignal>()
                .To<StateManager>(x => x.ChangeState).AsSingle();

            Container.Bind<IStopListener>().To<StopManager>().AsSingle();
        }
    }
}

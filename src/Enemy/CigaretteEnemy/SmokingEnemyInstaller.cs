/*
 * Binds the inspector-set smoke settings as an instance and maps the smoke controller interface to
 * one shared SmokeController. That controller receives these same settings through its constructor
 * to reach the particle system.
 */
using Enemy.CigaretteEnemy.Interfaces;
using UnityEngine;
using Zenject;

namespace Enemy.CigaretteEnemy
{
    public class SmokingEnemyInstaller : MonoInstaller
    {
        [SerializeField] private Settings _settings;

        public override void InstallBindings()
        {
            Container.BindInstance(_settings);
            
            Container.Bind<ISmokeController>().To<SmokeController>().AsSingle();
            
        }

        [System.Serializable]
        public class Settings
        {
            [SerializeField] private ParticleSystem _particleSystem;

            public ParticleSystem ParticleSystem => _particleSystem;
        }
    }
}

/*
 * Binds the inspector-assigned Explodable and ExplosionForce components as instances, and maps the
 * fragments manager interface to one ExplodableFragmentController. The controller and the
 * explodable dead state receive these components by injection, so consumers in this container act
 * on these exact components.
 */
using Enemy.CigaretteEnemy;
using Enemy.CigaretteEnemy.Interfaces;
using UnityEngine;
using Zenject;

namespace _Main.Scripts.Enemy.CigaretteEnemy.ExplodableFragments
{
    public class ExplodableFragmentInstaller : MonoInstaller
    {
        [SerializeField] private Settings _settings;

        public override void InstallBindings()
        {
            Container.BindInstance(_settings.Explodable);
            Container.BindInstance(_settings.ExplosionForce);
            
            Container.Bind<IFragmentsManager>().To<ExplodableFragmentController>().AsSingle();
        }

        [System.Serializable]
        public class Settings
        {
            [SerializeField] private Explodable _explodable;
            [SerializeField] private ExplosionForce _explosionForce;

            public Explodable Explodable => _explodable;
            public ExplosionForce ExplosionForce => _explosionForce;
        }
    }
}

/*
 * Applies an angle in degrees as a rotation about the Z axis of the configured transform. Each
 * call replaces the previous rotation rather than adding to it.
 */
using Enemy.Installers;
using Enemy.Interfaces;
using UnityEngine;
using Zenject;

namespace Enemy
{
    public class EnemyRotationHandler : IRotationHandler
    {
        private readonly EnemyInstaller.Settings _settings;

        [Inject]
        public EnemyRotationHandler(EnemyInstaller.Settings settings)
        {
            _settings = settings;
        }

        public void RotateToAngle(float angle)
        {
            _settings.Transform.rotation = Quaternion.Euler(0, 0, angle);
        }
    }
}

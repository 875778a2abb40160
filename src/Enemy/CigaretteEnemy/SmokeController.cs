/*
 * Shows or hides the configured smoke particle effect by toggling its GameObject's active state.
 * When the settings or the particle system are missing, the call does nothing.
 */
using Enemy.CigaretteEnemy.Interfaces;
using UnityEngine;
using Zenject;

namespace Enemy.CigaretteEnemy
{
    public class SmokeController: ISmokeController
    {
        readonly SmokingEnemyInstaller.Settings _settings;

        [Inject]
        public SmokeController(SmokingEnemyInstaller.Settings settings)
        {
            _settings = settings;       
        }

        public void EnableSmoke(bool enable)
        {
            if(_settings == null || _settings.ParticleSystem == null)
                return;
            
            _settings.ParticleSystem.gameObject.SetActive(enable);
        }
    }
}

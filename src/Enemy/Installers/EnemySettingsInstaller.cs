/*
 * A ScriptableObject asset, created from the editor's Installers menu, that binds the attack-state
 * and dead-state settings edited on it as instances. States can then take these settings as
 * constructor arguments.
 */
using Enemy.States;

using UnityEngine;
using Zenject;

namespace Enemy.Installers
{
    [CreateAssetMenu(fileName = "EnemySettingsInstaller", menuName = "Installers/EnemySettingsInstaller")]
    public class EnemySettingsInstaller: ScriptableObjectInstaller<EnemySettingsInstaller>
    {
        [SerializeField] private AbstractEnemyAttackState.Settings _attackStateSettings;
        [SerializeField] private EnemyDeadState.Settings _deadStateSettings;

        public override void InstallBindings()
        {
            Container.BindInstance(_attackStateSettings);
            Container.BindInstance(_deadStateSettings);
        }
    }
}

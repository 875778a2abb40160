/*
 * Wires kill-driven difficulty: one EnemyKillListener serves the kill listener interface, and one
 * IncreaseDifficultyWithKills serves the difficulty manager interface that the listener calls.
 */
using Enemy.GoodEnemy;
using Enemy.Interfaces;
using Game;
using Game.Interfaces;
using UnityEngine;
using Zenject;

namespace Enemy.DifficultyManager
{
    public class IncreaseDifficultyWithKillsInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<IEnemyKilledListener>().To<EnemyKillListener>().AsSingle();
            Container.Bind<IDifficultyManager>().To<IncreaseDifficultyWithKills>().AsSingle();
        }
    }
}

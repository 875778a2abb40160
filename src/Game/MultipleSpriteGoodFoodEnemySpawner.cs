/*
 * Injectable version of MultipleSpriteEnemySpawner that picks the two punch pools by id and
 * receives its sprite array from the container.
 */
using CaptainStent;
using Effects;
using Enemy.CigarEnemy;
using Game.Building;
using UnityEngine;
using Zenject;

namespace Game
{
    public class MultipleSpriteGoodFoodEnemySpawner : MultipleSpriteEnemySpawner
    {
        /// <summary>
        /// The ids separate the two same-typed punch pools; startTimeSpan and sprites are resolved
        /// by type alone.
        /// </summary>
        [Inject]
        public MultipleSpriteGoodFoodEnemySpawner(CigarEnemyFacade.Pool pool,
                                                  [Inject(Id = typeof(CaptainStentFacade))] Punch.Pool captainStentPunchPool,
                                                  [Inject(Id = typeof(BuildingFacade))] Punch.Pool buildingPunchPool,
                                                  float startTimeSpan,
                                                  Sprite[] sprites)
            : base(pool, captainStentPunchPool, buildingPunchPool, startTimeSpan, sprites)
        {
        }
    }
}

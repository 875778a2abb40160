/*
 * Pooled spawner for CigarEnemyFacade that gives each spawned enemy a random sprite from its
 * array.
 */
using Effects;
using Enemy.CigarEnemy;
using Game.Building;
using UnityEngine;

namespace Game
{
    public abstract class MultipleSpriteEnemySpawner : PooledEnemySpawner<CigarEnemyFacade, CigarEnemyFacade.Pool>
    {
        private readonly Sprite[] _sprites;

        protected MultipleSpriteEnemySpawner(CigarEnemyFacade.Pool pool, Punch.Pool captainStentPunchPool,
            Punch.Pool buildingPunchPool, float startTimeSpan, Sprite[] sprites)
            : base(pool, captainStentPunchPool, buildingPunchPool, startTimeSpan)
        {
            _sprites = sprites;
        }

        public override CigarEnemyFacade SpawnItem(BuildingFacade buildingFacade)
        {
            var item = base.SpawnItem(buildingFacade);

            // Item is null when the pool had no free enemy, and an empty array leaves the enemy's
            // sprite as it was. The int Random.Range excludes its upper bound, so with 3 sprites
            // the index is 0, 1 or 2.
            if (item != null && _sprites.Length > 0)
                item.SetSprite(_sprites[Random.Range(0, _sprites.Length)]);

            return item;
        }
    }
}

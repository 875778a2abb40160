/*
 * Base for spawners that draw enemies from a Zenject memory pool. SpawnItem gives each enemy a
 * position from GetNewStartPosition along with the building and both punch pools, and DespawnAll
 * returns all enemies to the pool. GetAngle picks a random direction that stays within the wedges
 * above and below the screen centre.
 */
using Effects;
using Enemy;
using Game.Building;
using UnityEngine;

namespace Game
{
    public abstract class PooledEnemySpawner<TItem, TPool> : AbstractEnemySpawner<TItem>
        where TItem : EnemyFacade
        where TPool : EnemyFacade.Pool<TItem>
    {
        private readonly TPool _pool;
        private readonly Punch.Pool _captainStentPunchPool;
        private readonly Punch.Pool _buildingPunchPool;

        protected PooledEnemySpawner(TPool pool, Punch.Pool captainStentPunchPool, Punch.Pool buildingPunchPool,
            float startTimeSpan)
            : base(startTimeSpan)
        {
            _pool = pool;
            _captainStentPunchPool = captainStentPunchPool;
            _buildingPunchPool = buildingPunchPool;
        }

        public override TItem SpawnItem(BuildingFacade buildingFacade)
        {
            // With no inactive enemy this returns null instead of spawning, so callers must check
            // for null, as MultipleSpriteEnemySpawner does.
            return _pool.NumInactive == 0 ? null : _pool.Spawn(GetNewStartPosition(), buildingFacade, _captainStentPunchPool, _buildingPunchPool);
        }

        public override void DespawnAll()
        {
            _pool.DespawnAll();
        }

        public override float GetAngle()
        {
            // a is the angle of the line from LeftBottomCorner to ScreenCenter. The result lies
            // between a and pi - a, plus pi half the time. With ScreenCenter (960, 540) and
            // LeftBottomCorner (0, 0), a = atan(540 / 960) ≈ 0.51 rad, giving about 0.51 to 2.63
            // rad or 3.65 to 5.77 rad.
            var a = Mathf.Atan(Mathf.Abs(ScreenCenter.y - LeftBottomCorner.y) /
                               Mathf.Abs(ScreenCenter.x - LeftBottomCorner.x));
            var b = new[] {0, Mathf.PI};

            var first = b[Random.Range(0, b.Length)];
            var second = Random.Range(a, Mathf.PI - a);

            return first + second;
        }
    }
}

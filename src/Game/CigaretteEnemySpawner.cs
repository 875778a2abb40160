/*
 * Timed spawner for cigarette enemies that works like the cigar spawner, taking enemies from the
 * cigarette pool. It returns null instead of spawning when the pool has no inactive enemy left.
 * Spawn angles fall in bands above and below the screen, chosen in the same way.
 */
using Enemy.CigaretteEnemy;
using Effects;
using CaptainStent;
using Game.Building;
using Misc;
using UnityEngine;
using Zenject;

namespace Game
{
    public class CigaretteEnemySpawner : AbstractEnemySpawner<CigaretteEnemyFacade>
    {
        private readonly CigaretteEnemyFacade.Pool _pool;
        private readonly Punch.Pool _captainStentPunchPool;
        private readonly Punch.Pool _buildingPunchPool;
        
        private BuildingFacade _buildingFacade;

        /// <summary>
        /// The start interval comes last here. Zenject matches constructor parameters by type, so
        /// the order being different from the cigar spawner has no effect.
        /// </summary>
        [Inject]
        public CigaretteEnemySpawner(CigaretteEnemyFacade.Pool pool,
                                        [Inject(Id = typeof(CaptainStentFacade))] Punch.Pool captainStentPunchPool,
                                        [Inject(Id = typeof(BuildingFacade))] Punch.Pool buildingPunchPool,
                                        float startTimeSpan)
            :base(startTimeSpan)
        {
            _pool = pool;
            _captainStentPunchPool = captainStentPunchPool;
            _buildingPunchPool = buildingPunchPool;
        }
        
        public override CigaretteEnemyFacade SpawnItem(BuildingFacade buildingFacade)
        {
            // Checking NumInactive first skips the spawn when every pooled enemy is already out.
            // The base timer has already reset, so the next attempt comes a full interval later.
            return _pool.NumInactive == 0 ? null : _pool.Spawn(GetNewStartPosition(), buildingFacade, _captainStentPunchPool, _buildingPunchPool);
        }

        public override void DespawnAll()
        {
            _pool.DespawnAll();
        }
        
        public override float GetAngle()
        {
            // The same corner angle as the cigar spawner. For example, a square view gives atan(1)
            // = π/4, so the bands run from 45° to 135° and from 225° to 315°.
            var a = Mathf.Atan(Mathf.Abs(ScreenCenter.y - LeftBottomCorner.y) /
                               Mathf.Abs(ScreenCenter.x - LeftBottomCorner.x));
            var b = new[] {0, Mathf.PI};
            
            var first = b[Random.Range(0, b.Length)];
            var second = Random.Range(a,Mathf.PI - a);
            
            return first + second;
        }
    }
}

/*
 * Timed spawner for cigar enemies. Each spawn takes an enemy from the cigar pool, places it on the
 * spawn circle, and gives it the building and both punch-effect pools. GetAngle picks angles over
 * the top or bottom edge of the screen, so enemies come in from above or below.
 */
using Enemy.CigaretteEnemy;
using Enemy.CigarEnemy;
using Effects;
using CaptainStent;
using Game.Building;
using UnityEngine;
using Zenject;

namespace Game
{
    public class CigarEnemySpawner : AbstractEnemySpawner<CigaretteEnemyFacade>
    {
        private readonly CigarEnemyFacade.Pool _pool;
        private readonly Punch.Pool _captainStentPunchPool;
        private readonly Punch.Pool _buildingPunchPool;

        public CigarEnemySpawner(float startTimeSpan, CigarEnemyFacade.Pool pool,
                                 [Inject(Id = typeof(CaptainStentFacade))]
                                 Punch.Pool captainStentPunchPool,
                                 [Inject(Id = typeof(BuildingFacade))]
                                 Punch.Pool buildingPunchPool) : base(startTimeSpan)
        {
            _pool = pool;
            _captainStentPunchPool = captainStentPunchPool;
            _buildingPunchPool = buildingPunchPool;
        }

        public override CigaretteEnemyFacade SpawnItem(BuildingFacade buildingFacade)
        {
            return _pool.Spawn(GetNewStartPosition(), buildingFacade, _captainStentPunchPool, _buildingPunchPool);
        }

        public override void DespawnAll()
        {
            _pool.DespawnAll();
        }
        
        public override float GetAngle()
        {
            // a is the angle from the centre to the top-right corner. For a 16:9 view, atan(9/16)
            // ≈ 0.51 rad, about 29°.
            var a = Mathf.Atan(Mathf.Abs(ScreenCenter.y - LeftBottomCorner.y) /
                               Mathf.Abs(ScreenCenter.x - LeftBottomCorner.x));
            var b = new[] {0, Mathf.PI};
            
            // The integer Random.Range excludes its upper bound, so the index is 0 or 1. Adding 0
            // keeps the angle in the band over the top edge, from a to π−a. Adding π moves it to
            // the band over the bottom edge, for example 90° straight up or 270° straight down.
            var first = b[Random.Range(0, b.Length)];
            var second = Random.Range(a,Mathf.PI - a);
            
            return first + second;
        }
    }
}

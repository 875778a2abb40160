/*
 * Stores one enemy's state. Rotation and the current sprite are reactive properties that the
 * controller subscribes to, starting at 0 and null. The target building, its transform and the two
 * punch-effect pools are plain properties, set again on each pool spawn.
 */
using Game.Building;
using UnityEngine;
using UniRx;

namespace Enemy
{
    public class EnemyModel
    {
        private ReactiveProperty<float> _rotation = new ReactiveProperty<float>();
        private ReactiveProperty<Sprite> _currentSprite = new ReactiveProperty<Sprite>();

        public EnemyFacade EnemyFacade { get; set; }

        public Transform TargetTransform { get; set; }

        public ReactiveProperty<float> Rotation
        {
            get { return _rotation; }
            set { _rotation = value; }
        }

        public ReactiveProperty<Sprite> CurrentSprite
        {
            get { return _currentSprite; }
            set { _currentSprite = value; }
        }

        public BuildingFacade BuildingFacade { get; set; }
        public Effects.Punch.Pool StentCollisionEffect { get; set; }
        public Effects.Punch.Pool BaseCollisionEffect { get; set; }
    }
}

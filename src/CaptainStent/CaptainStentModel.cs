/*
 * Shared state for Captain Stent: a reactive movement direction that starts at 1, so listeners see
 * each flip, and a plain movement speed.
 */
using UniRx;
using UnityEngine;

namespace CaptainStent
{
    public class CaptainStentModel
    {
        private ReactiveProperty<int> _movementDirection = new ReactiveProperty<int>(1);

        public ReactiveProperty<int> MovementDirection
        {
            get => _movementDirection;
            set => _movementDirection = value;
        }

        public float MovementSpeed { get; set; }
    }
}

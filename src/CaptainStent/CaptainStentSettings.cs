/*
 * Speed values tuned in the inspector. Movement tweens speed toward DefaultMovementSpeed or
 * BoostedMovementSpeed and passes Acceleration and Deceleration as the tween duration in seconds,
 * so larger values make the change slower.
 */
using System;
using UnityEngine;

namespace CaptainStent
{
    [Serializable]
    public class CaptainStentSettings
    {
        [SerializeField] private float _defaultMovementSpeed = 35f;
        [SerializeField] private float _boostedMovementSpeed = 60f;
        [SerializeField] private float _acceleration = 1f;
        [SerializeField] private float _deceleration = 1f;

        public float DefaultMovementSpeed => _defaultMovementSpeed;

        public float BoostedMovementSpeed => _boostedMovementSpeed;

        public float Acceleration => _acceleration;

        public float Deceleration => _deceleration;
    }
}

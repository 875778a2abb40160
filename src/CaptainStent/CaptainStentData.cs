/*
 * Serializable holder for the transform whose position Movement uses as the pivot when it rotates
 * Captain Stent.
 */
using System;
using UnityEngine;

namespace CaptainStent
{
    [Serializable]
    public class CaptainStentData
    {
        [SerializeField] private Transform _rotationPivotTransform;

        public Transform RotationPivotTransform
        {
            get => _rotationPivotTransform;
            set => _rotationPivotTransform = value;
        }
    }
}

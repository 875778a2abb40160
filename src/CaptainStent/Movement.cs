/*
 * Spins Captain Stent around a pivot and reacts to taps. Each press reverses the direction, plays
 * a swoosh and tweens the shared speed up to the boosted value; each release tweens it back to the
 * default. FixedUpdate turns the current direction and speed into a rotation of the rigidbody's
 * transform around the pivot from CaptainStentData. The class acts both as the tap listener and as
 * the Movement state, whose entry resets the speed and shows the fist.
 */
using CaptainStent.Interfaces;
using DG.Tweening;
using DoozyUI;
using Effects;
using Enemy;
using Misc;
using UniRx;
using UnityEngine;
using Zenject;

namespace CaptainStent
{
    public class Movement : IScreenTapListener, IState
    {
        private readonly CaptainStentSettings _captainStentSettings;
        private readonly Settings _settings;
        private readonly CaptainStentData _captainStentData;
        private readonly CaptainStentController _captainStentController;

        private bool _isTweening;
        private Tweener _speedTween;

        [Inject]
        public Movement(CaptainStentSettings captainStentSettings, Settings settings, CaptainStentData captainStentData,
            CaptainStentController captainStentController)
        {
            _captainStentSettings = captainStentSettings;
            _settings = settings;
            _captainStentData = captainStentData;
            _captainStentController = captainStentController;
        }
        
        [System.Serializable]
        public class Settings
        {
            [SerializeField] private Rigidbody2D _rigidbody2D;
            [SerializeField] private SpriteRenderer _fistSpriteRenderer;

            public Rigidbody2D Rigidbody2D
            {
                get => _rigidbody2D;
                set => _rigidbody2D = value;
            }

            public SpriteRenderer FistSpriteRenderer => _fistSpriteRenderer;
        }

        public void RotateBy(float angle)
        {
            _settings.Rigidbody2D.transform.RotateAround(_captainStentData.RotationPivotTransform.position, Vector3.forward, angle);
        }

        public void OnScreenTapped(Ref<bool> isReleased)
        {
            // The running speed tween is killed first, so a quick press and release never leave
            // two tweens writing MovementSpeed at the same time.
            _speedTween?.Kill();
            if (isReleased)
            {
                _speedTween = DOTween.To(
                    () => _captainStentController.MovementSpeed,
                    x => _captainStentController.MovementSpeed = x,
                    _captainStentSettings.DefaultMovementSpeed,
                    _captainStentSettings.Deceleration);
            }
            else
            {
                // Multiplying by -1 toggles the sign, and the controller's subscription flips the
                // fist sprite to match.
                _captainStentController.MovementDirection *= -1;
                
                // A positive direction plays Swoosh_2 and a negative one plays Swoosh_1. Both
                // names are registered in the controller's Initialize.
                UIManager.PlaySound( _captainStentController.MovementDirection > 0 ? "Swoosh_2" : "Swoosh_1");

                // With the default settings, the speed rises from 35 to 60 over 1 second. On
                // release it falls back to 35 over 1 second.
                _speedTween = DOTween.To(
                    () => _captainStentController.MovementSpeed,
                    x => _captainStentController.MovementSpeed = x,
                    _captainStentSettings.BoostedMovementSpeed,
                    _captainStentSettings.Acceleration);
            }
        }

        public void EnterState(object[] args = null)
        {
            _captainStentController.MovementSpeed = _captainStentSettings.DefaultMovementSpeed;
            // The renderer field can be left unassigned in the inspector, so it is checked before
            // it is enabled.
            if (_settings.FistSpriteRenderer != null)
            {
                _settings.FistSpriteRenderer.enabled = true;
            }
        }
        
        public void ExitState()
        {
        }

        public void Update()
        {
        }

        public void FixedUpdate()
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step. At speed 35 with a 0.02 s
            // step this gives 0.7 degrees per step, negated when the direction is negative.
            RotateBy(Mathf.Sign(_captainStentController.MovementDirection) * _captainStentController.MovementSpeed *
                     Time.deltaTime);
        }

        public void OnCollision(Collision2D other)
        {
        }
    }
}

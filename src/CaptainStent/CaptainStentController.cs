/*
 * Drives Captain Stent's top-level setup and exposes speed and direction to the rest of its
 * container. On Initialize it registers the two swoosh sounds that Movement plays, ties the fist
 * sprite's vertical flip to the direction value, and enters the Idle state. Reset later switches
 * to the Movement state. Speed and direction live in the shared CaptainStentModel, so reads and
 * writes here and in Movement see the same values.
 */
using System;
using CaptainStent.Interfaces;
using DoozyUI;
using Enemy;
using UniRx;
using UnityEngine;
using Zenject;
using Debug = UnityEngine.Debug;

namespace CaptainStent
{
    public class CaptainStentController : IInitializable, IDisposable
    {
        private readonly CaptainStentModel _model;
        private readonly CaptainStentSettings _captainStentSettings;
        private readonly Movement.Settings _settings;
        private readonly StateManager _stateManager;

        [Inject]
        public CaptainStentController(CaptainStentModel model, CaptainStentSettings captainStentSettings,
            Movement.Settings settings, StateManager stateManager)
        {
            _model = model;
            _captainStentSettings = captainStentSettings;
            _settings = settings;
            _stateManager = stateManager;
        }
        
        public void Initialize()
        {
            UIManager.Soundy.AddSoundToDatabase("Swoosh_1");
            UIManager.Soundy.AddSoundToDatabase("Swoosh_2");
            
            // A negative direction flips the fist sprite vertically. ReactiveProperty pushes its
            // current value when subscribed, so the starting value of 1 sets flipY to false at
            // once.
            _model.MovementDirection.Subscribe(x => _settings.FistSpriteRenderer.flipY = (Mathf.Sign(x)) == -1);

            _stateManager.ChangeState((int) CaptainStentStateInstaller.CaptainStentStates.Idle);
        }

        public float MovementSpeed
        {
            get => _model.MovementSpeed;
            set => _model.MovementSpeed = value;
        }

        public int MovementDirection
        {
            get => _model.MovementDirection.Value;
            // Each write here notifies the flip subscription made in Initialize.
            set => _model.MovementDirection.Value = value;
        }

        public void Reset()
        {
            _stateManager.ChangeState((int) CaptainStentStateInstaller.CaptainStentStates.Movement);
        }


        public void Dispose()
        {
        }
    }
}

/*
 * Runs one enemy's finite state machine, with states kept in a list and indexed by integer ids.
 * ChangeState exits the current state and enters the new one, passing optional arguments. Tick,
 * FixedTick and collisions are forwarded to whichever state is current. Before the first change
 * nothing is forwarded, because no handler is set yet.
 */
using System.Collections.Generic;
using Enemy.GoodEnemy.States;
using Enemy.Interfaces;
using Enemy.States;
using Misc;
using UnityEngine;
using Zenject;

namespace Enemy
{
    public class StateManager : ITickable, IFixedTickable, ICollisionHandler
    {
        private IState _currentStateHandler;

        /// <summary>
        /// The list order must match the enum the callers use. For example, ChangeState(2) enters
        /// _states[2].
        /// </summary>
        private List<IState> _states;

        /// <summary>
        /// Starts at the None id, with no handler set yet.
        /// </summary>
        private int _currentState = (int)EnemyAttackState.EnemyStates.None;

        
        [Inject]
        public void Construct(List<IState> enemyStates)
        {
            _states = enemyStates;
        }
        
        public int CurrentState => _currentState;


        /// <summary>
        /// Overload for the change-state signal's Ref&lt;int&gt; payload. It converts the payload
        /// to int and passes no arguments.
        /// </summary>
        public void ChangeState(Ref<int> state)
        {
            ChangeState((int)state, null);
        }

        public void ChangeState(int state, object[] args = null)
        {
            // A request for the current state is ignored, so that state is not re-entered and the
            // new args are dropped.
            if(_currentState == state) return;
            _currentState = state;
            // The old state's Exit runs before the new state's Enter, so the old state can finish
            // before the next one sets velocity, sprites or physics.
            if (_currentStateHandler != null)
            {
                _currentStateHandler.ExitState();
                _currentStateHandler = null;
            }

            _currentStateHandler = _states[state];
            _currentStateHandler.EnterState(args);
        }

        public void Tick()
        {
            if (_currentStateHandler != null)
                _currentStateHandler.Update();
        }

        public void FixedTick()
        {
            if (_currentStateHandler != null)
                _currentStateHandler.FixedUpdate();
        }
        
        public void OnCollision(Collision2D collision)
        {
            if(_currentStateHandler != null)
                _currentStateHandler.OnCollision(collision);
        }

    }
}

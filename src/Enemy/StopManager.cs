/*
 * Handles a stop event by moving this enemy's state machine to Idle, which slows the enemy to a
 * halt. StateManager ignores the call if the enemy is already idle.
 */
using Enemy.Interfaces;
using Enemy.States;
using Zenject;

namespace Enemy
{
    public class StopManager : IStopListener
    {
        private readonly StateManager _stateManager;

        [Inject]
        public StopManager(StateManager stateManager)
        {
            _stateManager = stateManager;
        }
        
        public void OnStop()
        {
            _stateManager.ChangeState((int) EnemyAttackState.EnemyStates.Idle);
        }
    }
}

/*
 * Lists the enemy state values inside EnemyAttackState; because None is -1, the others count up
 * from 0, so Attack is 0 and Idle is 3.
 */
namespace Enemy.States
{
    public partial class EnemyAttackState
    {
        public enum EnemyStates
        {
            None = -1, // no state entered yet
            Attack,
            Dead,
            Capture,
            Idle
        }
    }
}

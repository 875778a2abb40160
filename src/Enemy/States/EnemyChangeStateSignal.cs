/*
 * Zenject signal that carries a Ref<int> state id, the same type StateManager's matching
 * ChangeState overload accepts.
 */
using Misc;
using Zenject;

namespace Enemy.States
{
    public class EnemyChangeStateSignal : Signal<Ref<int>, EnemyChangeStateSignal> { }
}

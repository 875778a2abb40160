/*
 * Holds a level's complete state as a reactive property, which LevelController writes and
 * subscribes the state listener to.
 */
using UniRx;

namespace _Main.Scripts.GameState
{
    public class LevelModel
    {
        private ReactiveProperty<Level.LevelCompleteState> _levelCompleteState = new ReactiveProperty<Level.LevelCompleteState>();

        public ReactiveProperty<Level.LevelCompleteState> LevelCompleteState
        {
            get { return _levelCompleteState; }
            set { _levelCompleteState = value; }
        }
    }
}

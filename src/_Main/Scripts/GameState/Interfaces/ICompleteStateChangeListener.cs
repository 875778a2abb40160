namespace _Main.Scripts.GameState.Interfaces
{
    public interface ICompleteStateChangeListener
    {
        void OnCompleStateChanged(Level.LevelCompleteState levelCompleteState);
    }
}

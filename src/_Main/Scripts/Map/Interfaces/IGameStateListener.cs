namespace _Main.Scripts.Map.Interfaces
{
    public interface IGameStateListener
    {
        void OnGameStateChange(GameState.GameState gameState);
    }
}

namespace _Main.Scripts.GameState.Interfaces
{
    public interface ILevelClickHandler
    {
        void OnUnlockedClicked();
        void OnLockedClicked();
    }
}

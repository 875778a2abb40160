using UnityEngine;

namespace _Main.Scripts.GameState.Interfaces
{
    public interface ILevel
    {
        int Id { get; }
        Level LevelInfo { get; }
        Vector3 PositionOnMap { get; }
        void SetCompleteState(Level.LevelCompleteState completeState);
        void SetFocus();
        void Clear();
    }
}

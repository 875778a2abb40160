namespace Game.Interfaces
{
    public interface IDifficultyManager
    {
        void IncreaseDifficulty(float current, float min, float max);
        void DecreaseDifficulty(float current, float min, float max);
    }
}

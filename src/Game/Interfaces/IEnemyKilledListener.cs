namespace Game.Interfaces
{
    public interface IEnemyKilledListener
    {
        void OnEnemyKilled(int numberOfAlreadyKilled);
    }
}

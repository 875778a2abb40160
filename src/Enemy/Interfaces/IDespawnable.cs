namespace Enemy.Interfaces
{
    public interface IDespawnable
    {
        void Despawn();
    }
}

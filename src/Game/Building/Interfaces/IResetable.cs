/*
 * Contract for returning an object to its start; HealthController restores its starting health.
 */
namespace Game.Building.Interfaces
{
    public interface IResetable
    {
        void Reset();
    }
}

/*
 * Callback that HealthController calls with the new value each time health is set to zero or
 * below.
 */
namespace Game.Building.Interfaces
{
    public interface IDeathMonitor
    {
        void OnDeath(int currentHealthValue);
    }
}

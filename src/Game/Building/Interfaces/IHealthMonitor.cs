/*
 * Callback that HealthController calls on every health set, passing the new value and then the old
 * one.
 */
namespace Game.Building.Interfaces
{
    public interface IHealthMonitor
    {
        void OnHealthChange(int currentHealthValue, int previousHealthValue);
    }
}

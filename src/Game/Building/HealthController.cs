/*
 * Holds a health value and reports its changes to the injected monitors. Every set of
 * HealthPoints, even to the same value, first calls each health monitor with the new and old
 * values, then calls each death monitor if the new value is zero or below. Reset uses the same
 * setter, so monitors also hear about the return to starting health.
 */
using System.Collections.Generic;
using Game.Building.Interfaces;
using Zenject;

namespace Game.Building
{
    public class HealthController : IResetable
    {
        private readonly HealthInstaller.Settings _settings;
        private readonly List<IHealthMonitor> _healthMonitors;
        private readonly List<IDeathMonitor> _deathMonitors;
        private int _healthPoints;

        [Inject]
        public HealthController(HealthInstaller.Settings settings, List<IHealthMonitor> healthMonitors,
            List<IDeathMonitor> deathMonitors)
        {
            _settings = settings;
            _healthMonitors = healthMonitors;
            _deathMonitors = deathMonitors;
            // Set on the field, not the property, so no monitor is called during construction.
            _healthPoints = settings.StartingHealth;
        }

        public int HealthPoints
        {
            get => _healthPoints;
            set
            {
                var previousValue = _healthPoints;
                _healthPoints = value;

                foreach (var healthMonitor in _healthMonitors)
                    healthMonitor.OnHealthChange(value, previousValue);

                // Death is reported on every set at or below zero, not only on the crossing: from
                // 3, setting 0 gives OnHealthChange(0, 3) then OnDeath(0), and a later set to -1
                // gives OnDeath(-1) again.
                if (value > 0)
                    return;

                foreach (var deathMonitor in _deathMonitors)
                    deathMonitor.OnDeath(value);
            }
        }

        public void Reset()
        {
            HealthPoints = _settings.StartingHealth;
        }
    }
}

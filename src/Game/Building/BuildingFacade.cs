/*
 * Scene-facing entry point for the building. Damage and healing change the HealthController's
 * HealthPoints directly, and Health reads the value back. Reset calls Reset on every injected
 * IResetable, such as the death manager, which re-arms the quiz.
 */
using System.Collections.Generic;
using Game.Building.Interfaces;
using UnityEngine;
using Zenject;

namespace Game.Building
{
    public class BuildingFacade : MonoBehaviour
    {
        public class Factory : Factory<BuildingFacade>{ }
        
        private HealthController _healthController;
        private List<IResetable> _resetables; 

        [Inject]
        public void Construct(HealthController healthController, List<IResetable> resetables)
        {
            _healthController = healthController;
            _resetables = resetables;
        }
        
        public void TakeDamage(int damage)
        {
            // The damage amount is subtracted as given; the enemy states here pass 1.
            _healthController.HealthPoints -= damage;
        }

        public void Reset()
        {
            foreach (var r in _resetables)
                r.Reset();
        }
        
        public void AddHealth()
        {
            // Adds exactly one point per call.
            _healthController.HealthPoints++;
        }

        public int Health => _healthController.HealthPoints;
    }
}

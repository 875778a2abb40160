/*
 * Keeps the heart display and the building sprite in step with health. On each change it spawns
 * hearts from the pool until there are as many as the health value. It marks hearts below the
 * health value as full and the rest as faded, and picks the building sprite indexed by health.
 */
using System.Collections.Generic;
using Game.Building.Heart;
using Game.Building.Interfaces;
using UnityEngine;

namespace Game.Building
{
    public class BuildingHealthManager : IHealthMonitor
    {
        private readonly HeartFacade.Pool _heartPool;
        private readonly BuildingInstaller.Settings _settings;
        private readonly List<HeartFacade> _heartsList;
        public bool ShowedQuiz { get; set; }

        public BuildingHealthManager(HeartFacade.Pool heartPool, BuildingInstaller.Settings settings)
        {
            _heartPool = heartPool;
            _settings = settings;
            _heartsList = new List<HeartFacade>();
        }

        public void OnHealthChange(int currentHealthValue, int previousHealthValue)
        {
            // Hearts are only ever added, so the list keeps the highest count reached. For
            // example, health 3 with one active heart spawns two more. Dropping to 1 later keeps
            // all three hearts and fades indices 1 and 2.
            if (_heartPool.NumActive < currentHealthValue)
            {
                var activeCount = _heartPool.NumActive;
                for (var i = 0; i < currentHealthValue - activeCount; i++)
                {
                    _heartsList.Add(_heartPool.Spawn());
                }
            }

            for (var i = _heartsList.Count - 1; i >= 0; i--)
            {
                _heartsList[i].Activate(currentHealthValue > i);
            }

            // Health is clamped to the sprite array's range. For example, with 4 sprites, health 7
            // shows sprite 3 and health -1 shows sprite 0.
            _settings.SpriteRenderer.sprite = _settings.BuildingStateSprites[Mathf.Clamp(currentHealthValue, 0, _settings.BuildingStateSprites.Length - 1)];
        }
    }
}

/*
 * Loads, holds and saves the game state. Reload reads GameState.dat through SerializationManager,
 * or builds a new state when nothing is loaded. It publishes the result through a ReactiveProperty
 * so subscribers see the new state, and Save writes the current value back to the same file.
 */
using System.Collections.Generic;
using System.Linq;
using _Main.Scripts.GameState.Interfaces;
using Misc;
using UniRx;

namespace _Main.Scripts.GameState
{
    public class GameStateManager
    {
        private const string FileName = "GameState.dat";

        private readonly ReactiveProperty<GameState> _currentGameState = new ReactiveProperty<GameState>();

        public ReactiveProperty<GameState> CurrentGameState
        {
            get { return _currentGameState; }
        }

        public void Reload(List<ILevel> levels)
        {
            // The levels argument is only used when Load gives null, so a loaded state keeps its
            // saved level list even if the given levels differ.
            var gameState = SerializationManager.Load<GameState>(FileName) ?? new GameState
            {
                Levels = levels.Select(x => x.LevelInfo).ToList(),
                FirstPlay = true
            };

            _currentGameState.Value = gameState;
        }

        public void Save()
        {
            SerializationManager.Save(_currentGameState.Value, FileName);
        }
    }
}

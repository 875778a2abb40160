/*
 * Serializable save data for the game: the list of levels with their states, a first-play flag and
 * a completed flag, each kept in a private field behind a property.
 */
using System;
using System.Collections.Generic;

namespace _Main.Scripts.GameState
{
    [Serializable]
    public class GameState
    {
        private List<Level> _levels;
        private bool _firstPlay;
        private bool _isCompleted;

        public List<Level> Levels
        {
            get { return _levels; }
            set { _levels = value; }
        }

        public bool FirstPlay
        {
            get { return _firstPlay; }
            set { _firstPlay = value; }
        }

        public bool IsCompleted
        {
            get { return _isCompleted; }
            set { _isCompleted = value; }
        }
    }
}

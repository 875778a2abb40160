/*
 * Serializable save record for one level. Its id is read-only and set only by serialization, while
 * its completion state can be changed. The states run Locked 0, Available 1, Visited 2, Completed
 * 3, so an unset state reads as Locked.
 */
using System;
using UnityEngine;

namespace _Main.Scripts.GameState
{
    [Serializable]
    public class Level
    {
        public enum LevelCompleteState
        {
            Locked,
            Available,
            Visited,
            Completed
        }

        [SerializeField] private int _id;
        [SerializeField] private LevelCompleteState _completeState;

        public int Id
        {
            get { return _id; }
        }

        public LevelCompleteState CompleteState
        {
            get { return _completeState; }
            set { _completeState = value; }
        }
    }
}

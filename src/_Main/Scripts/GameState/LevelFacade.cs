/*
 * Exposes one level to the map as an ILevel component. Its id and Level data come from the
 * injected Level, while state changes, position, focus and clearing go through LevelController.
 * Zenject calls Construct, so the members work only after injection.
 */
using _Main.Scripts.GameState.Interfaces;
using UnityEngine;
using Zenject;

namespace _Main.Scripts.GameState
{
    public class LevelFacade : MonoBehaviour, ILevel
    {
        private Level _levelInfo;
        private LevelController _levelController;

        [Inject]
        public void Construct(Level levelInfo, LevelController levelController)
        {
            _levelInfo = levelInfo;
            _levelController = levelController;
        }

        public Vector3 PositionOnMap
        {
            get { return _levelController.PositionOnMap.position; }
        }

        public void SetCompleteState(Level.LevelCompleteState completeState)
        {
            _levelController.CompleteState = completeState;
        }

        public int Id
        {
            get { return _levelInfo.Id; }
        }

        public void SetFocus()
        {
            _levelController.SetFocus();
            // Focusing also starts the pulse on the node, and Clear stops it.
            _levelController.Pulse(true);
        }

        public void Clear()
        {
            _levelController.Pulse(false);
        }

        public Level LevelInfo
        {
            get { return _levelInfo; }
        }
    }
}

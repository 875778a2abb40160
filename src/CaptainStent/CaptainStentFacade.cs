/*
 * MonoBehaviour entry point that other objects use to reach Captain Stent. Zenject calls Construct
 * with the controller, a facial expression manager and the state manager, and Construct shows the
 * Idle face right away. Each public member then forwards to one of these three: speed and Reset go
 * to the controller, facial expressions to the manager, and raw state indices to the state
 * manager.
 */
using CaptainStent.FacialExpresionsManager;
using Enemy;
using UnityEngine;
using Zenject;

namespace CaptainStent
{
    public class CaptainStentFacade : MonoBehaviour, IFacialExpressionManager
    {
        private CaptainStentController _captainStentController;
        private IFacialExpressionManager _facialExpressionManager;
        private StateManager _stateManager;

        [Inject]
        public void Construct(CaptainStentController captainStentController,
            IFacialExpressionManager facialExpressionManager, StateManager stateManager)
        {
            _captainStentController = captainStentController;
            _facialExpressionManager = facialExpressionManager;
            _stateManager = stateManager;

            _facialExpressionManager.SetFacialExpression(CaptainStentFace.Idle);
        }

        public float MovementSpeed
        {
            get => _captainStentController.MovementSpeed;
            set => _captainStentController.MovementSpeed = value;
        }

        public void Reset()
        {
            _captainStentController.Reset();
        }

        /// <summary>
        /// Because it forwards, the facade itself can be used wherever an IFacialExpressionManager
        /// is expected.
        /// </summary>
        public void SetFacialExpression(CaptainStentFace face)
        {
            _facialExpressionManager.SetFacialExpression(face);
        }

        public void ChangeState(int state)
        {
            _stateManager.ChangeState(state);
        }
    }
}

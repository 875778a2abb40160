/*
 * Wires Captain Stent's container: keyboard polling, the tap listener, the shared model and
 * controller, the signals manager, a facial expression manager and the state manager. The
 * controller and the signals manager are bound to IInitializable and IDisposable, so Zenject runs
 * their setup and teardown.
 */
using System;
using CaptainStent.Interfaces;
using Enemy;
using UnityEngine;
using Zenject;

namespace CaptainStent
{
    public class CaptainStentInstaller : MonoInstaller<CaptainStentInstaller>
    {
        [SerializeField] private Movement.Settings _settings;
        [SerializeField] private CaptainStentData _captainStentData;
        [SerializeField] private GameObject _facialExpressionsManager;
        [Inject] private DoozyUI.UICanvas _mainCanvas;
        public override void InstallBindings()
        {
            // Bound as ITickable so that Zenject calls InputController.Tick every frame to poll
            // the space bar.
            Container.Bind<ITickable>().To<InputController>().AsSingle();
            
            Container.BindInstance(_captainStentData);

            Container.Bind<IScreenTapListener>().To<Movement>().AsSingle();
            Container.BindInstance(_settings);

            Container.Bind<CaptainStentModel>().AsSingle();
            Container.Bind<IInitializable>().To<CaptainStentController>().AsSingle();
            Container.Bind<IDisposable>().To<CaptainStentController>().AsSingle();
            Container.Bind<CaptainStentController>().AsSingle();

            Container.Bind<IInitializable>().To<CaptainStentSignalsManager>().AsSingle();
            Container.Bind<IDisposable>().To<CaptainStentSignalsManager>().AsSingle();
            // The facial expression manager lives in its own sub-container, built from a new
            // instance of the prefab and parented to the canvas transform that the enclosing
            // context injects.
            Container.Bind<FacialExpresionsManager.IFacialExpressionManager>().FromSubContainerResolve()
                .ByNewPrefab(_facialExpressionsManager).UnderTransform(_mainCanvas.transform).AsSingle();

            Container.BindInterfacesAndSelfTo<StateManager>().AsSingle();
        }
    }
}

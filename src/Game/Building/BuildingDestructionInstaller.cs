/*
 * Binds one BuildingDeathManager as health monitor, death monitor and resetable. It also creates
 * the quiz from its prefab in its own subcontainer under the injected main canvas, and resolves
 * IQuizManager from that subcontainer.
 */
using Quiz.QuizQuestion.QuizManager;
using Zenject;
using UnityEngine;
using Game.Building.Interfaces;
using DoozyUI;

namespace Game.Building
{
    public class BuildingDestructionInstaller : MonoInstaller
    {
        [SerializeField]
        private GameObject _quiz;

        /// <summary>
        /// Zenject injects the installer's fields before InstallBindings runs, so the canvas is
        /// already available there.
        /// </summary>
        [Inject]
        private UICanvas _masterCanvas;

        public override void InstallBindings()
        {
            Container.Bind<IHealthMonitor>().To<BuildingDeathManager>().AsSingle();
            Container.Bind<IDeathMonitor>().To<BuildingDeathManager>().AsSingle();
            Container.Bind<IResetable>().To<BuildingDeathManager>().AsSingle();
            Container.Bind<IQuizManager>().FromSubContainerResolve().ByNewPrefab(_quiz).UnderTransform(_masterCanvas.RectTransform).AsSingle();
        }
    }
}

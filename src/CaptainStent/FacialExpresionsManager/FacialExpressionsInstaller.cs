/*
 * Binds the scene's face Image and one shared model. One controller is bound both as the
 * expression manager and as IInitializable, so Zenject calls its Initialize, which sets up the
 * face subscription.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace CaptainStent.FacialExpresionsManager
{
    public class FacialExpressionsInstaller : MonoInstaller
    {
        [SerializeField]
        private Image _faceImage;
        public override void InstallBindings()
        {
            Container.BindInstance(_faceImage);
            Container.Bind<FacialExpressionsModel>().AsSingle();
            Container.Bind<IFacialExpressionManager>().To<FacialExpressionsController>().AsSingle();
            Container.Bind<IInitializable>().To<FacialExpressionsController>().AsSingle();
        }
    }
}

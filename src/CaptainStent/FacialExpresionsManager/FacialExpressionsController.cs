/*
 * Shows Captain Stent's current face by swapping the sprite on a UI Image. Initialize subscribes
 * to the model's reactive face value. Each value it receives is cast to int and used as an index
 * into the injected sprite array, so the array order has to match the face enum.
 */
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace CaptainStent.FacialExpresionsManager
{
    public class FacialExpressionsController : IInitializable, IFacialExpressionManager
    {
        private readonly FacialExpressionsModel _facialExpressionsModel;
        private readonly Sprite[] _facialExpressionsDatabase;
        private readonly Image _facialExpressionImage;

        [Inject]
        public FacialExpressionsController(FacialExpressionsModel facialExpressionsModel, Sprite[] facialExpressionsDatabase, Image facialExpressionImage)
        {
            _facialExpressionsModel = facialExpressionsModel;
            _facialExpressionsDatabase = facialExpressionsDatabase;
            _facialExpressionImage = facialExpressionImage;
        }

        public void Initialize()
        {
            _facialExpressionsModel.StentFace.Subscribe(SetFacialExpression);
        }

        public void SetFacialExpression(CaptainStentFace face)
        {
            // Enum values at or past the array length leave the current sprite as it is. For
            // example, with 3 sprites, face value 3 does nothing.
            if((int)face < _facialExpressionsDatabase.Length)
                _facialExpressionImage.sprite = _facialExpressionsDatabase[(int)face];
        }
    }
}

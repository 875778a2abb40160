/*
 * Holds the face Captain Stent shows as a UniRx reactive property. Subscribers get the current
 * value as soon as they subscribe and then every later change. Replacing the property through the
 * setter leaves existing subscriptions on the old instance.
 */
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace CaptainStent.FacialExpresionsManager
{
    public class FacialExpressionsModel
    {
        private ReactiveProperty<CaptainStentFace> _captainStentFace = new ReactiveProperty<CaptainStentFace>();
        public ReactiveProperty<CaptainStentFace> StentFace
        {
            get => _captainStentFace;
            set => _captainStentFace = value;
        }
    }
}

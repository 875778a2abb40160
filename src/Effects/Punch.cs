/*
 * Pooled hit effect: a sprite that pops in, plays a sound, shakes the camera and returns itself to
 * its pool after a given lifetime. The pool registers the effect's audio clip when an item is
 * created. On each spawn it stores itself on the item and calls Show with the spawn position and
 * lifetime.
 */
using UniRx;
using UnityEngine;
using Zenject;
using DoozyUI;
using System;
using DG.Tweening;
using CaptainStent;
using Game.Building;
using Random = UnityEngine.Random;

namespace Effects
{
    public class Punch : MonoBehaviour
    {
        private Pool _pool;
        [SerializeField] private GameObject _text;
        
        [SerializeField]
        private string _audioClip;
        
        public class Pool : MonoMemoryPool<Vector3, float, Punch>
        {
            protected override void OnCreated(Punch item)
            {
                base.OnCreated(item);
                UIManager.Soundy.AddSoundToDatabase(item._audioClip);
            }

            protected override void Reinitialize(Vector3 position, float lifetime, Punch item)
            {
                // Stored so that the delayed timer in Show can despawn the item back into the pool
                // that spawned it.
                item._pool = this;

                item.Show(position, lifetime);
            }
        }
        
        public void Show(Vector3 position, float lifetime)
        {
            gameObject.SetActive(true);
            transform.position = position;
            transform.DOPunchScale(new Vector3(1.05f, 1.05f, 1.0f), 0.2f, 10, 1f);
            if (_text != null)
            {
                _text.SetActive(false);
                // The text appears after 0.2 seconds, the length of the opening punch.
                Observable.Timer(TimeSpan.FromSeconds(0.2f)).Subscribe(_ => _text.SetActive(true)).AddTo(this);
            }
            // Example: with a lifetime of 0.4, a second punch toward zero starts at 0.4 s, and the
            // item is despawned when that 0.2 s punch completes. AddTo ties the timer to this
            // object.
            Observable.Timer(TimeSpan.FromSeconds(lifetime)).Subscribe(_ =>
            {
                transform.DOPunchScale(Vector3.zero, 0.2f, 10, 1f).OnComplete(() => _pool.Despawn(this));
            }).AddTo(this);
            
            // The third argument is a random value between 0.8 and 1.2, drawn again on each show.
            UIManager.PlaySound(_audioClip,UIManager.Soundy.masterVolume,Random.Range(0.8f,1.2f) );

            // After the 0.1 s shake, the camera's local position is set to (0, 0, -10).
            Camera.main.DOShakePosition(0.1f, Vector2.one * 0.5f).OnComplete(() => Camera.main.transform.localPosition = new Vector3(0, 0, -10));
        }
    }
}

// Small working replacement for Zenject's memory pools (no registry serves Zenject): items are made up
// front; Spawn takes an inactive one (making one if the pool may grow; a fixed pool that is empty throws),
// then Reinitialize; Despawn returns it. MonoMemoryPool items are inactive while in the pool.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zenject
{
    internal interface IMemoryPoolSetup
    {
        void Setup(Func<object> factory, int initialSize, bool fixedSize);
    }

    public abstract class MemoryPoolBase<TValue> : IMemoryPoolSetup
    {
        private readonly List<TValue> _active = new List<TValue>();
        private readonly Stack<TValue> _inactive = new Stack<TValue>();
        private Func<object> _factory;
        private bool _fixedSize;

        public int NumActive => _active.Count;
        public int NumInactive => _inactive.Count;

        void IMemoryPoolSetup.Setup(Func<object> factory, int initialSize, bool fixedSize)
        {
            _factory = factory;
            for (var i = 0; i < initialSize; i++) _inactive.Push(Create());
            _fixedSize = fixedSize;
        }

        private TValue Create()
        {
            var item = (TValue) _factory();
            OnCreated(item);
            return item;
        }

        protected TValue SpawnItem()
        {
            if (_inactive.Count == 0 && _fixedSize)
                throw new ZenjectException($"Pool '{GetType().Name}' has reached its fixed size of {_active.Count}");
            var item = _inactive.Count > 0 ? _inactive.Pop() : Create();
            _active.Add(item);
            OnSpawned(item);
            return item;
        }

        public void Despawn(TValue item)
        {
            if (!_active.Remove(item)) throw new ZenjectException($"Tried to return an item to pool '{GetType().Name}' that is not in use");
            OnDespawned(item);
            _inactive.Push(item);
        }

        public void DespawnAll()
        {
            foreach (var item in _active.ToList()) Despawn(item);
        }

        /// <summary>
        /// Unlike Zenject's plain MemoryPool, whose hooks are empty, this base toggles the
        /// GameObject of any component item, so even non-Mono pools deactivate components while
        /// they sit in the pool.
        /// </summary>
        protected virtual void OnCreated(TValue item) => SetActive(item, false);
        protected virtual void OnSpawned(TValue item) => SetActive(item, true);
        protected virtual void OnDespawned(TValue item) => SetActive(item, false);

        private static void SetActive(TValue item, bool active)
        {
            if (item is Component component) component.gameObject.SetActive(active);
        }
    }

    public class MemoryPool<TValue> : MemoryPoolBase<TValue>
    {
        public TValue Spawn()
        {
            var item = SpawnItem();
            Reinitialize(item);
            return item;
        }

        protected virtual void Reinitialize(TValue item) { }
    }

    public class MemoryPool<TParam1, TValue> : MemoryPoolBase<TValue>
    {
        public TValue Spawn(TParam1 p1)
        {
            var item = SpawnItem();
            Reinitialize(p1, item);
            return item;
        }

        protected virtual void Reinitialize(TParam1 p1, TValue item) { }
    }

    public class MemoryPool<TParam1, TParam2, TValue> : MemoryPoolBase<TValue>
    {
        public TValue Spawn(TParam1 p1, TParam2 p2)
        {
            var item = SpawnItem();
            Reinitialize(p1, p2, item);
            return item;
        }

        protected virtual void Reinitialize(TParam1 p1, TParam2 p2, TValue item) { }
    }

    public class MemoryPool<TParam1, TParam2, TParam3, TParam4, TValue> : MemoryPoolBase<TValue>
    {
        public TValue Spawn(TParam1 p1, TParam2 p2, TParam3 p3, TParam4 p4)
        {
            var item = SpawnItem();
            Reinitialize(p1, p2, p3, p4, item);
            return item;
        }

        protected virtual void Reinitialize(TParam1 p1, TParam2 p2, TParam3 p3, TParam4 p4, TValue item) { }
    }

    // Pools of components: the base pool already keeps their GameObjects inactive while pooled.
    public class MonoMemoryPool<TValue> : MemoryPool<TValue> where TValue : Component { }
    public class MonoMemoryPool<TParam1, TValue> : MemoryPool<TParam1, TValue> where TValue : Component { }
    public class MonoMemoryPool<TParam1, TParam2, TValue> : MemoryPool<TParam1, TParam2, TValue> where TValue : Component { }
    public class MonoMemoryPool<TParam1, TParam2, TParam3, TParam4, TValue> : MemoryPool<TParam1, TParam2, TParam3, TParam4, TValue> where TValue : Component { }
}

// Small working replacement for Zenject's signals (no registry serves Zenject): a declared signal is one
// object its container and children resolve; BindSignal calls a handler's method whenever it fires.
using System;
using System.Collections.Generic;

namespace Zenject
{
    public class Signal<TDerived> where TDerived : Signal<TDerived>
    {
        private readonly List<Action> _handlers = new List<Action>();

        public bool HasHandler => _handlers.Count > 0;

        public void Fire()
        {
            foreach (var handler in _handlers.ToArray()) handler();
        }

        public static TDerived operator +(Signal<TDerived> signal, Action handler)
        {
            signal._handlers.Add(handler);
            return (TDerived) signal;
        }

        public static TDerived operator -(Signal<TDerived> signal, Action handler)
        {
            signal._handlers.Remove(handler);
            return (TDerived) signal;
        }
    }

    public class Signal<TParam, TDerived> where TDerived : Signal<TParam, TDerived>
    {
        private readonly List<Action<TParam>> _handlers = new List<Action<TParam>>();

        public bool HasHandler => _handlers.Count > 0;

        public void Fire(TParam param)
        {
            foreach (var handler in _handlers.ToArray()) handler(param);
        }

        public static TDerived operator +(Signal<TParam, TDerived> signal, Action<TParam> handler)
        {
            signal._handlers.Add(handler);
            return (TDerived) signal;
        }

        public static TDerived operator -(Signal<TParam, TDerived> signal, Action<TParam> handler)
        {
            signal._handlers.Remove(handler);
            return (TDerived) signal;
        }
    }

    public class SignalBinder<TSignal> where TSignal : Signal<TSignal>
    {
        private readonly DiContainer _container;
        internal SignalBinder(DiContainer container) { _container = container; }

        public SignalBinder<TSignal> To<THandler>(Func<THandler, Action> method)
        {
            _container.SignalHooks.Add(c =>
            {
                var signal = c.Resolve<TSignal>();
                signal += () => method((THandler) c.Handler(typeof(THandler)))();
            });
            return this;
        }

        public SignalBinder<TSignal> AsSingle() => this;
    }

    public class SignalBinder<TParam, TSignal> where TSignal : Signal<TParam, TSignal>
    {
        private readonly DiContainer _container;
        internal SignalBinder(DiContainer container) { _container = container; }

        public SignalBinder<TParam, TSignal> To<THandler>(Func<THandler, Action<TParam>> method)
        {
            _container.SignalHooks.Add(c =>
            {
                var signal = c.Resolve<TSignal>();
                signal += p => method((THandler) c.Handler(typeof(THandler)))(p);
            });
            return this;
        }

        public SignalBinder<TParam, TSignal> AsSingle() => this;
    }
}

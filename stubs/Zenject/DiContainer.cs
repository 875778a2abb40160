// Small working replacement for Zenject (the DI library; no registry serves it), written from the game's
// calls: bindings, resolving with constructor and member injection, sub-containers from prefabs, memory
// pools and signals. Members are injected after construction, so a cycle through them resolves.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zenject
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Constructor)]
    public class InjectAttribute : Attribute
    {
        public object Id { get; set; }
        public bool Optional { get; set; }
    }

    public class InjectOptionalAttribute : InjectAttribute
    {
        public InjectOptionalAttribute() { Optional = true; }
    }

    public interface IInitializable { void Initialize(); }
    public interface ITickable { void Tick(); }
    public interface IFixedTickable { void FixedTick(); }

    public class ZenjectException : Exception
    {
        public ZenjectException(string message) : base(message) { }
    }

    internal enum From { New, Instance, NewComponentOn, SubContainer, ComponentInNewPrefab }

    internal class Binding
    {
        public List<Type> Contracts;
        public Type Concrete;
        public object Id;
        public Type InjectedInto;
        public From From;
        public object Instance;
        public GameObject Target;
        public Object Prefab;
        public Transform Under;
        public string Group;
        public Type PoolType;
        public int InitialSize;
        public bool FixedSize;
    }

    public class DiContainer
    {
        private readonly DiContainer _parent;
        private readonly List<Binding> _bindings = new List<Binding>();
        private readonly Dictionary<object, object> _singletons = new Dictionary<object, object>();
        private readonly HashSet<object> _building = new HashSet<object>();
        internal readonly List<Action<DiContainer>> SignalHooks = new List<Action<DiContainer>>();
        private static readonly Stack<List<(object, DiContainer)>> Sessions = new Stack<List<(object, DiContainer)>>();

        public DiContainer(DiContainer parent = null) { _parent = parent; }

        public Transform DefaultParent { get; set; }

        internal BindingBuilder AddBinding(Type concrete, IEnumerable<Type> contracts)
        {
            var binding = new Binding {Contracts = contracts.ToList(), Concrete = concrete};
            _bindings.Add(binding);
            return new BindingBuilder(binding);
        }

        public BindingBuilder Bind<TContract>() => AddBinding(typeof(TContract), new[] {typeof(TContract)});

        public BindingBuilder BindInterfacesAndSelfTo<T>() =>
            AddBinding(typeof(T), typeof(T).GetInterfaces().Concat(new[] {typeof(T)}));

        public BindingBuilder BindInstance<TContract>(TContract instance)
        {
            var builder = Bind<TContract>();
            builder.Binding.From = From.Instance;
            builder.Binding.Instance = instance;
            return builder;
        }

        public BindingBuilder BindMemoryPool<TItem, TPool>() where TPool : MemoryPoolBase<TItem>
        {
            var builder = AddBinding(typeof(TItem), new[] {typeof(TPool)});
            builder.Binding.PoolType = typeof(TPool);
            return builder;
        }

        public void DeclareSignal<TSignal>() where TSignal : new() => BindInstance(new TSignal());

        public SignalBinder<TSignal> BindSignal<TSignal>() where TSignal : Signal<TSignal> => new SignalBinder<TSignal>(this);

        public SignalBinder<TParam, TSignal> BindSignal<TParam, TSignal>() where TSignal : Signal<TParam, TSignal> =>
            new SignalBinder<TParam, TSignal>(this);

        public T Resolve<T>() => (T) Resolve(typeof(T));
        public object Resolve(Type type) => Session(() => ResolveCore(type, null, null, false));
        public List<T> ResolveAll<T>() => Session(() => (List<T>) ResolveAllCore(typeof(T), null, null, false));
        public void Inject(object target) => Session(() => { Queue(target); return target; });

        internal IList ResolveLocal(Type type) => Session(() => ResolveAllCore(type, null, null, true));

        internal object Handler(Type type) =>
            Session(() => ResolveCore(type, null, null, true) ?? Singleton(type, () => Construct(type)));

        internal void HookSignals()
        {
            foreach (var hook in SignalHooks) hook(this);
        }

        private static T Session<T>(Func<T> work)
        {
            var queue = new List<(object, DiContainer)>();
            Sessions.Push(queue);
            try
            {
                var result = work();
                for (var i = 0; i < queue.Count; i++) queue[i].Item2.InjectMembers(queue[i].Item1);
                return result;
            }
            finally
            {
                Sessions.Pop();
            }
        }

        private void Queue(object target) => Sessions.Peek().Add((target, this));

        private IEnumerable<Binding> Find(Type contract, object id, Type requester) =>
            _bindings.Where(b => b.Contracts.Contains(contract) && Equals(b.Id, id) &&
                                 (b.InjectedInto == null || requester != null && b.InjectedInto.IsAssignableFrom(requester)));

        private object ResolveCore(Type type, object id, Type requester, bool optional)
        {
            if (type == typeof(DiContainer)) return this;
            for (var c = this; c != null; c = c._parent)
            {
                // Takes the first matching binding of the nearest container holding one, where
                // Zenject throws when a single resolve finds several matches.
                var binding = c.Find(type, id, requester).FirstOrDefault();
                if (binding != null) return c.Provide(binding, type);
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return ResolveAllCore(type.GetGenericArguments()[0], id, requester, false);
            if (optional) return null;
            throw new ZenjectException($"Unable to resolve '{type.Name}'{(id != null ? " with id " + id : "")} while building '{requester?.Name ?? "root"}'");
        }

        private IList ResolveAllCore(Type type, object id, Type requester, bool localOnly)
        {
            var list = (IList) Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
            for (var c = this; c != null; c = localOnly ? null : c._parent)
                foreach (var binding in c.Find(type, id, requester).ToList())
                    list.Add(c.Provide(binding, type));
            return list;
        }

        private object Provide(Binding b, Type contract)
        {
            if (b.PoolType != null)
            {
                if (_singletons.TryGetValue(b, out var existing)) return existing;
                var pool = Singleton(b, () => Construct(b.PoolType));
                SetupPool(b, (IMemoryPoolSetup) pool);
                return pool;
            }
            switch (b.From)
            {
                case From.Instance: return b.Instance;
                case From.NewComponentOn:
                    return Singleton(b.Concrete, () =>
                    {
                        var component = b.Target.AddComponent(b.Concrete);
                        Queue(component);
                        return component;
                    });
                case From.SubContainer: return SubContainer(b).Resolve(b.Concrete);
                default: return Singleton(b.Concrete, () => Construct(b.Concrete));
            }
        }

        private object Singleton(object key, Func<object> create)
        {
            if (_singletons.TryGetValue(key, out var existing)) return existing;
            if (!_building.Add(key)) throw new ZenjectException($"Circular dependency on '{key}'");
            try
            {
                var created = create();
                _singletons[key] = created;
                return created;
            }
            finally
            {
                _building.Remove(key);
            }
        }

        private DiContainer SubContainer(Binding b) =>
            (DiContainer) Singleton(b.Prefab, () => RunPrefabContext(b.Prefab, Parent(b)));

        private DiContainer RunPrefabContext(Object prefab, Transform parent)
        {
            var clone = Object.Instantiate(PrefabObject(prefab), parent);
            var context = clone.GetComponent<GameObjectContext>();
            if (context == null) throw new ZenjectException($"Prefab '{prefab.name}' has no GameObjectContext");
            context.RunAsChild(this);
            return context.Container;
        }

        internal void InstantiateAndInject(GameObject root, Context owner = null) => Session(() =>
        {
            Context.InjectHierarchy(root, this, owner);
            return root;
        });

        private static GameObject PrefabObject(Object prefab) => prefab as GameObject ?? ((Component) prefab).gameObject;

        private static Transform Parent(Binding b)
        {
            if (b.Under != null || b.Group == null) return b.Under;
            Transform current = null;
            foreach (var part in b.Group.Split('/'))
            {
                var next = current == null
                    ? UnityEngine.SceneManagement.SceneManager.Roots.FirstOrDefault(r => r.name == part)?.transform
                    : current.Find(part);
                if (next == null)
                {
                    next = new GameObject(part).transform;
                    next.SetParent(current, false);
                }
                current = next;
            }
            return current;
        }

        private void SetupPool(Binding b, IMemoryPoolSetup pool)
        {
            Func<object> factory;
            if (b.From == From.SubContainer)
                factory = () => RunPrefabContext(b.Prefab, Parent(b)).Resolve(b.Concrete);
            else
                factory = () =>
                {
                    var clone = Object.Instantiate(PrefabObject(b.Prefab), Parent(b));
                    InstantiateAndInject(clone);
                    return clone.GetComponent(b.Concrete);
                };
            pool.Setup(factory, b.InitialSize, b.FixedSize);
        }

        private object Construct(Type type)
        {
            if (typeof(Component).IsAssignableFrom(type))
                throw new ZenjectException($"'{type.Name}' is a component: bind it from a GameObject");
            var ctors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var ctor = ctors.FirstOrDefault(c => c.IsDefined(typeof(InjectAttribute)))
                       ?? ctors.Where(c => c.IsPublic).OrderByDescending(c => c.GetParameters().Length).FirstOrDefault()
                       ?? throw new ZenjectException($"'{type.Name}' has no public constructor");
            var instance = ctor.Invoke(ctor.GetParameters().Select(p => ResolveParameter(p, type)).ToArray());
            Queue(instance);
            return instance;
        }

        private object ResolveParameter(ParameterInfo p, Type requester)
        {
            var attribute = p.GetCustomAttribute<InjectAttribute>();
            return ResolveCore(p.ParameterType, attribute?.Id, requester, attribute?.Optional ?? false);
        }

        private void InjectMembers(object target)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            var requester = target.GetType();
            var chain = new List<Type>();
            for (var t = requester; t != null && t != typeof(object); t = t.BaseType) chain.Insert(0, t);
            foreach (var type in chain)
            {
                foreach (var field in type.GetFields(flags))
                {
                    var attribute = field.GetCustomAttribute<InjectAttribute>();
                    if (attribute != null) field.SetValue(target, ResolveCore(field.FieldType, attribute.Id, requester, attribute.Optional));
                }
                foreach (var property in type.GetProperties(flags))
                {
                    var attribute = property.GetCustomAttribute<InjectAttribute>();
                    if (attribute != null) property.SetValue(target, ResolveCore(property.PropertyType, attribute.Id, requester, attribute.Optional));
                }
                foreach (var method in type.GetMethods(flags))
                    if (method.IsDefined(typeof(InjectAttribute)) && method.GetBaseDefinition() == method)
                        method.Invoke(target, method.GetParameters().Select(p => ResolveParameter(p, requester)).ToArray());
            }
        }
    }

    public class BindingBuilder
    {
        internal readonly Binding Binding;
        internal BindingBuilder(Binding binding) { Binding = binding; }

        public BindingBuilder To<TConcrete>() { Binding.Concrete = typeof(TConcrete); return this; }
        public BindingBuilder WithId(object id) { Binding.Id = id; return this; }
        public BindingBuilder WhenInjectedInto<T>() { Binding.InjectedInto = typeof(T); return this; }
        public BindingBuilder FromNewComponentOn(GameObject target) { Binding.From = From.NewComponentOn; Binding.Target = target; return this; }
        public BindingBuilder FromSubContainerResolve() { Binding.From = From.SubContainer; return this; }
        public BindingBuilder ByNewPrefab(Object prefab) { Binding.Prefab = prefab; return this; }
        /// <summary>
        /// Only pool bindings use this prefab in this stub; a plain binding of this kind falls
        /// through to Construct, which throws for a component, whereas Zenject instantiates the
        /// prefab and returns the component.
        /// </summary>
        public BindingBuilder FromComponentInNewPrefab(Object prefab) { Binding.From = From.ComponentInNewPrefab; Binding.Prefab = prefab; return this; }
        public BindingBuilder UnderTransform(Transform parent) { Binding.Under = parent; return this; }
        public BindingBuilder UnderTransformGroup(string group) { Binding.Group = group; return this; }
        public BindingBuilder WithInitialSize(int size) { Binding.InitialSize = size; return this; }
        public BindingBuilder WithFixedSize(int size) { Binding.InitialSize = size; Binding.FixedSize = true; return this; }
        public BindingBuilder ExpandByOneAtATime() => this;
        /// <summary>
        /// Does nothing in this stub, because every binding made from New already yields one shared
        /// instance per concrete type; Zenject makes a new instance on each resolve unless AsSingle
        /// is given.
        /// </summary>
        public BindingBuilder AsSingle() => this;
    }

    // Zenject's placeholder factory; the game declares one and calls nothing on it.
    public class Factory<TValue> { }
}

namespace ModestTree
{
    // Zenject's assertion helper.
    public static class Assert
    {
        public static void IsNotNull(object value)
        {
            if (value == null) throw new Zenject.ZenjectException("Assert hit: unexpected null value");
        }

        public static void IsEqual(object left, object right)
        {
            if (!Equals(left, right)) throw new Zenject.ZenjectException($"Assert hit: expected '{left}' to equal '{right}'");
        }
    }
}

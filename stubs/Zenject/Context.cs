// Small working replacement for Zenject's contexts and installers (no registry serves Zenject): a
// ProjectContext for the run, a SceneContext per scene and GameObjectContexts on scene objects and prefabs.
// A context runs its installers (each injected first), injects its MonoBehaviours, calls Initialize in
// binding order, then Tick / FixedTick every frame and Dispose when its objects go.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zenject
{
    public class MonoInstaller : MonoBehaviour
    {
        protected DiContainer Container { get; private set; }
        internal void Install(DiContainer container) { Container = container; container.Inject(this); InstallBindings(); }
        public virtual void InstallBindings() { }
    }

    public class MonoInstaller<TDerived> : MonoInstaller where TDerived : MonoInstaller<TDerived> { }

    public class ScriptableObjectInstaller : ScriptableObject
    {
        protected DiContainer Container { get; private set; }
        internal void Install(DiContainer container) { Container = container; container.Inject(this); InstallBindings(); }
        public virtual void InstallBindings() { }
    }

    public class ScriptableObjectInstaller<TDerived> : ScriptableObjectInstaller where TDerived : ScriptableObjectInstaller<TDerived> { }

    public abstract class Context : MonoBehaviour
    {
        [SerializeField] private List<ScriptableObjectInstaller> _scriptableObjectInstallers = new List<ScriptableObjectInstaller>();
        [SerializeField] private List<MonoInstaller> _monoInstallers = new List<MonoInstaller>();
        private List<ITickable> _tickables = new List<ITickable>();
        private List<IFixedTickable> _fixedTickables = new List<IFixedTickable>();
        private List<IDisposable> _disposables = new List<IDisposable>();

        public List<ScriptableObjectInstaller> ScriptableObjectInstallers => _scriptableObjectInstallers;
        public List<MonoInstaller> Installers => _monoInstallers;
        public DiContainer Container { get; private set; }

        protected void Run(DiContainer parent, Transform defaultParent, IEnumerable<GameObject> roots)
        {
            Container = new DiContainer(parent) {DefaultParent = defaultParent};
            foreach (var installer in _scriptableObjectInstallers) installer.Install(Container);
            foreach (var installer in _monoInstallers) installer.Install(Container);
            Container.HookSignals();
            foreach (var root in roots.ToList()) Container.InstantiateAndInject(root, this);
            foreach (IInitializable initializable in Container.ResolveLocal(typeof(IInitializable))) initializable.Initialize();
            _tickables = Container.ResolveLocal(typeof(ITickable)).Cast<ITickable>().ToList();
            _fixedTickables = Container.ResolveLocal(typeof(IFixedTickable)).Cast<IFixedTickable>().ToList();
            _disposables = Container.ResolveLocal(typeof(IDisposable)).Cast<IDisposable>().ToList();
        }

        // Injects a hierarchy from the container: nested GameObjectContexts run as its children.
        internal static void InjectHierarchy(GameObject go, DiContainer container, Context owner)
        {
            var nested = go.GetComponent<GameObjectContext>();
            if (nested != null && nested != owner)
            {
                nested.RunAsChild(container);
                return;
            }
            foreach (var behaviour in go.GetComponents<MonoBehaviour>())
                if (!(behaviour is Context) && !(behaviour is MonoInstaller))
                    container.Inject(behaviour);
            foreach (Transform child in go.transform) InjectHierarchy(child.gameObject, container, owner);
        }

        private void Update() { foreach (var t in _tickables) t.Tick(); }
        private void FixedUpdate() { foreach (var t in _fixedTickables) t.FixedTick(); }
        private void OnDestroy() { foreach (var d in _disposables) d.Dispose(); }
    }

    public class GameObjectContext : Context
    {
        internal void RunAsChild(DiContainer parent) => Run(parent, transform, new[] {gameObject});
    }

    [DefaultExecutionOrder(-9999)]
    public class ProjectContext : Context
    {
        private static ProjectContext _instance;

        public static ProjectContext Instance
        {
            get
            {
                if (_instance != null) return _instance;
                // Zenject loads its ProjectContext from a prefab in Resources; this stub only
                // looks for one among the scene roots and otherwise adds an empty one, so project
                // installers come only from a context already placed in a scene.
                _instance = UnityEngine.SceneManagement.SceneManager.Roots.Select(r => r.GetComponent<ProjectContext>()).FirstOrDefault(p => p != null)
                            ?? new GameObject("ProjectContext").AddComponent<ProjectContext>();
                DontDestroyOnLoad(_instance.gameObject);
                _instance.Run(null, null, new GameObject[0]);
                return _instance;
            }
        }
    }

    [DefaultExecutionOrder(-9000)]
    public class SceneContext : Context
    {
        private void Awake() =>
            Run(ProjectContext.Instance.Container, null, UnityEngine.SceneManagement.SceneManager.SceneRootsOnly);
    }
}

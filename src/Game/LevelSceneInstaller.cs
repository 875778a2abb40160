/*
 * Scene installer for a level. It declares the level's signals and binds the inspector references:
 * canvas, Captain Stent, each enemy manager and the level id. It also builds the building from its
 * prefab in a subcontainer and registers LevelStarter, which runs at scene start and again
 * whenever ResetGameSignal fires.
 */
using System;
using _Main.Scripts.Quests;
using CaptainStent;
using CaptainStent.FacialExpresionsManager;
using DoozyUI;
using Enemy;
using Enemy.Interfaces;
using Game.Building;
using Quiz.QuizQuestion;
using UnityEngine;
using Zenject;

namespace Game
{
    public class LevelSceneInstaller : MonoInstaller
    {
        [SerializeField] private Settings _settings;

        public override void InstallBindings()
        {
            // Zenject signals must be declared in the container before anything fires them or
            // binds a handler to them.
            Container.DeclareSignal<InputController.ScreenTappedSignal>();
            Container.DeclareSignal<PauseGameSignal>();
            Container.DeclareSignal<DefendQuest.ResetGameSignal>();
            Container.DeclareSignal<DefendQuest.QuestCompletionSignal>();
            Container.DeclareSignal<QuizQuestionPresenter.QuizQuestionAnsweredStatusSignal>();

            Container.BindInstance(_settings.MainCanvas);
            // Instantiates the building prefab once and resolves BuildingFacade from the
            // subcontainer that the prefab installs.
            Container.Bind<BuildingFacade>().FromSubContainerResolve().ByNewPrefab(_settings.Building).AsSingle();
            Container.BindInstance(_settings.CaptainStent);
            // The same CaptainStentFacade object is also bound as IFacialExpressionManager, so
            // both requests get the scene instance.
            Container.BindInstance<IFacialExpressionManager>(_settings.CaptainStent);
            // Each manager becomes its own binding of the same type, so consumers can receive all
            // of them as a list.
            foreach (var enemyManager in _settings.EnemyManagers)
                Container.BindInstance(enemyManager);
            Container.Bind<EnemySpawnersComposite>().AsSingle();
            // The level id is a plain int, so it is limited to DefendQuest to keep it out of other
            // int parameters.
            Container.BindInstance(_settings.LevelId).WhenInjectedInto<DefendQuest>();

            // Binding its interfaces registers LevelStarter as IInitializable, so Zenject calls
            // Initialize when the scene starts.
            Container.BindInterfacesAndSelfTo<LevelStarter>().AsSingle();
            // On each ResetGameSignal, LevelStarter.Restart runs.
            Container.BindSignal<DefendQuest.ResetGameSignal>().To<LevelStarter>(x => x.Restart).AsSingle();
        }

        [Serializable]
        public class Settings
        {
            [SerializeField] private int _levelId;
            [SerializeField] private UICanvas _mainCanvas;
            [SerializeField] private GameObject _building;
            [SerializeField] private CaptainStentFacade _captainStent;
            [SerializeField] private EnemyManagerFacade[] _enemyManagers;

            public int LevelId => _levelId;
            public UICanvas MainCanvas => _mainCanvas;
            public GameObject Building => _building;
            public CaptainStentFacade CaptainStent => _captainStent;
            public EnemyManagerFacade[] EnemyManagers => _enemyManagers;
        }
    }
}

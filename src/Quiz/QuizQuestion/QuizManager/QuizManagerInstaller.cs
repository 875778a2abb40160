/*
 * Zenject installer for the quiz. It binds the inspector Settings and registers
 * QuizManagerController as IQuizManager and as IInitializable. It also binds QuizQuestionPresenter
 * as a single instance and sets up a memory pool of answer objects made from the answer prefab.
 * Settings and Question hold the inspector data: panel, localized question text, answer prefab and
 * parent, and the question list.
 */
using System;
using _Main.Scripts.Quiz;
using Lean.Localization;
using UnityEngine;
using Zenject;

namespace Quiz.QuizQuestion.QuizManager
{
    public class QuizManagerInstaller : MonoInstaller
    {
        [SerializeField] private Settings _settings;

        public override void InstallBindings()
        {
            Container.BindInstance(_settings);
            Container.Bind<IQuizManager>().To<QuizManagerController>().AsSingle();
            // As IInitializable, the controller's Initialize runs at startup and hides the quiz
            // panel.
            Container.Bind<IInitializable>().To<QuizManagerController>().AsSingle();
            Container.Bind<QuizQuestionPresenter>().AsSingle();
            // Three answer objects are created up front under AnswersParent; the presenter spawns
            // one per answer phrase of the current question.
            Container.BindMemoryPool<QuizAnswerFacade, QuizAnswerFacade.Pool>().WithInitialSize(3)
                .FromComponentInNewPrefab(_settings.AnswerPrefab).UnderTransform(_settings.AnswersParent);
        }

        [Serializable]
        public class Settings
        {
            [SerializeField] private GameObject _quizPanel;
            [SerializeField] private LeanLocalizedTextMeshPro _questionDisplay;
            [SerializeField] private GameObject _answerPrefab;
            [SerializeField] private Transform _answersParent;
            [SerializeField] private Question[] _questions;

            public GameObject QuizPanel => _quizPanel;
            public LeanLocalizedTextMeshPro QuestionDisplay => _questionDisplay;
            public GameObject AnswerPrefab => _answerPrefab;
            public Transform AnswersParent => _answersParent;
            public Question[] Questions => _questions;
        }

        [Serializable]
        public class Question
        {
            [SerializeField] private string _questionPhrase;
            [SerializeField] private string[] _answerPhrases;
            /// <summary>
            /// Zero-based index into _answerPhrases of the correct phrase.
            /// </summary>
            [SerializeField] private int _rightAnswer;

            public string QuestionPhrase => _questionPhrase;
            public string[] AnswerPhrases => _answerPhrases;
            /// <summary>
            /// With answer phrases ["a", "b", "c"] and _rightAnswer 1 this gives "b"; an index
            /// outside the array throws when read. Correctness is checked by comparing phrases, so
            /// a repeated phrase counts as right wherever it appears.
            /// </summary>
            public string RightAnswerPhrase => _answerPhrases[_rightAnswer];
        }
    }
}

/*
 * Shows one quiz question and handles its answer. Show sets the question's phrase name on the
 * localized text, spawns one pooled answer per answer phrase and keeps the callback.
 * OnAnswerSelected takes the chosen phrase, colours its button green or red and fires the
 * answered-status signal. One real-time second later it despawns all answers and runs the
 * callback, which QuizManagerController uses to show the next question.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using _Main.Scripts.Quiz;
using Misc;
using Quiz.QuizQuestion.QuizManager;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Quiz.QuizQuestion
{
    public class QuizQuestionPresenter
    {
        private readonly QuizManagerInstaller.Settings _settings;
        private readonly QuizAnswerFacade.Pool _answerPool;
        private readonly QuizQuestionAnsweredStatusSignal _answeredStatusSignal;
        private readonly List<QuizAnswerFacade> _answers = new List<QuizAnswerFacade>();
        private QuizManagerInstaller.Question _question;
        private Action _onAnswered;

        [Inject]
        public QuizQuestionPresenter(QuizManagerInstaller.Settings settings, QuizAnswerFacade.Pool answerPool,
            QuizQuestionAnsweredStatusSignal answeredStatusSignal)
        {
            _settings = settings;
            _answerPool = answerPool;
            _answeredStatusSignal = answeredStatusSignal;
        }

        public void Show(QuizManagerInstaller.Question question, Action onAnswered)
        {
            _question = question;
            _onAnswered = onAnswered;
            _settings.QuestionDisplay.PhraseName = question.QuestionPhrase;
            foreach (var answer in question.AnswerPhrases)
                _answers.Add(_answerPool.Spawn(answer));
        }

        public void OnAnswerSelected(string answer)
        {
            // The callback is taken and cleared at once, so a second selection during the
            // one-second result display is ignored. It is also null when no question is showing.
            if (_onAnswered == null) return;
            var onAnswered = _onAnswered;
            _onAnswered = null;

            // The first spawned answer with the chosen phrase gets the colour; if none matches,
            // First throws.
            var isCorrect = answer == _question.RightAnswerPhrase;
            // Play is halted (Time.timeScale 0) while the quiz is open, so the colour is set at once.
            _answers.First(x => x.Answer == answer).GetComponent<Button>().image.color = isCorrect ? Color.green : Color.red;
            Debug.Log(isCorrect ? "Right answer" : "Wrong answer");
            // The bool is wrapped into Ref<bool> by its implicit conversion.
            _answeredStatusSignal.Fire(isCorrect);

            // The delay uses a time-scale-independent scheduler because QuizManagerController
            // holds Time.timeScale at 0 while the quiz is open.
            Observable.Timer(TimeSpan.FromSeconds(1), Scheduler.MainThreadIgnoreTimeScale).Subscribe(_ =>
            {
                _answerPool.DespawnAll();
                _answers.Clear();
                // Answers are cleared first because this callback may call Show for the next
                // question, which adds to the same list.
                onAnswered();
            });
        }

        /// <summary>
        /// Signal carrying whether the chosen answer was right.
        /// </summary>
        public class QuizQuestionAnsweredStatusSignal : Signal<Ref<bool>, QuizQuestionAnsweredStatusSignal>
        {
        }
    }
}

/*
 * Runs a quiz as a chain of questions. StartQuiz freezes game time and opens the panel, then each
 * answered question's callback shows the next one through QuizQuestionPresenter. After the last
 * question the panel closes, time runs again and onFinished is called.
 */
using System;
using UnityEngine;
using Zenject;

namespace Quiz.QuizQuestion.QuizManager
{
    public class QuizManagerController : IQuizManager, IInitializable
    {
        private readonly QuizManagerInstaller.Settings _settings;
        private readonly QuizQuestionPresenter _questionPresenter;

        [Inject]
        public QuizManagerController(QuizManagerInstaller.Settings settings, QuizQuestionPresenter questionPresenter)
        {
            _settings = settings;
            _questionPresenter = questionPresenter;
        }

        public void Initialize()
        {
            _settings.QuizPanel.SetActive(false);
        }

        public void StartQuiz(int count, Action onFinished)
        {
            Time.timeScale = 0;
            _settings.QuizPanel.SetActive(true);
            // The count is capped at the number of configured questions, so 5 with 3 configured
            // shows 3. A count of 0 or below finishes at once and calls onFinished within this
            // call.
            ShowQuestion(0, Math.Min(count, _settings.Questions.Length), onFinished);
        }

        private void ShowQuestion(int index, int count, Action onFinished)
        {
            if (index < count)
            {
                _questionPresenter.Show(_settings.Questions[index], () => ShowQuestion(index + 1, count, onFinished));
                return;
            }

            _settings.QuizPanel.SetActive(false);
            // The time scale is set to 1 whatever it was before StartQuiz.
            Time.timeScale = 1;
            onFinished();
        }
    }
}

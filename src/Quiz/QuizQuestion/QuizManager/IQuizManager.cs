/*
 * Starts a quiz of count questions and calls onFinished when it ends.
 */
using System;

namespace Quiz.QuizQuestion.QuizManager
{
    public interface IQuizManager
    {
        void StartQuiz(int count, Action onFinished);
    }
}

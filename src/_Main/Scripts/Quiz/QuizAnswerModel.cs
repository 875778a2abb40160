/*
 * Holds the answer phrase as a reactive string that the presenter observes.
 */
using UniRx;

namespace _Main.Scripts.Quiz
{
    public class QuizAnswerModel
    {
        private ReactiveProperty<string> _answer = new ReactiveProperty<string>();

        public ReactiveProperty<string> Answer => _answer;
    }
}

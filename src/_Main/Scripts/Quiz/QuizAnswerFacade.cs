/*
 * MonoBehaviour front for one quiz answer button. It forwards the answer text and colouring to its
 * presenter, and its Pool reuses answer objects, resetting the text and colour on each spawn.
 */
using UnityEngine;
using Zenject;

namespace _Main.Scripts.Quiz
{
    public class QuizAnswerFacade : MonoBehaviour
    {
        private QuizAnswerPresenter _quizAnswerPresenter;
        private Color _defaultColor;

        [Inject]
        public void Construct(QuizAnswerPresenter quizAnswerPresenter)
        {
            _quizAnswerPresenter = quizAnswerPresenter;
            // The default colour is parsed once at injection and is used to undo the press tint.
            ColorUtility.TryParseHtmlString("#EAEAEAFF", out _defaultColor);
        }

        public string Answer
        {
            set => _quizAnswerPresenter.Answer = value;
            get => _quizAnswerPresenter.Answer;
        }
        
        public void ColorAnswer(Color color)
        {
            _quizAnswerPresenter.ColorAnswer(color);
        }

        private void ResetColor()
        {
            _quizAnswerPresenter.ColorAnswer(_defaultColor, true);
        }

        public class Pool : MonoMemoryPool<string, QuizAnswerFacade>
        {
            protected override void Reinitialize(string answer, QuizAnswerFacade item)
            {
                item.Answer = answer;
                // The colour is reset instantly rather than tweened, so a reused button shows the
                // default colour straight away.
                item.ResetColor();
            }
        }
    }
}

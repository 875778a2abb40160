/*
 * Binds one answer button to its model. Initialize mirrors every answer change into the localized
 * text's phrase name and makes a click tint the button and fire AnswerSelectedSignal with the
 * current answer. ColorAnswer sets the button colour either at once or through a half-second
 * tween.
 */
using DG.Tweening;
using Lean.Localization;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace _Main.Scripts.Quiz
{
    public class QuizAnswerPresenter : IInitializable
    {
        private readonly QuizAnswerModel _quizAnswerModel;
        private readonly Button _button;
        private readonly LeanLocalizedTextMeshPro _leanLocalizedTextMeshPro;
        private readonly AnswerSelectedSignal _answerSelectedSignal;

        public QuizAnswerPresenter(QuizAnswerModel quizAnswerModel, Button button, LeanLocalizedTextMeshPro leanLocalizedTextMeshPro, AnswerSelectedSignal answerSelectedSignal)
        {
            _quizAnswerModel = quizAnswerModel;
            _button = button;
            _leanLocalizedTextMeshPro = leanLocalizedTextMeshPro;
            _answerSelectedSignal = answerSelectedSignal;
        }

        public string Answer
        {
            set => _quizAnswerModel.Answer.Value = value;
            get => _quizAnswerModel.Answer.Value;
        }

        public void Initialize()
        {
            // Every later change to Answer, including each pool respawn, renames the displayed
            // phrase.
            _quizAnswerModel.Answer.Subscribe(x => _leanLocalizedTextMeshPro.PhraseName = x);
            // The press colour is parsed once here and captured by the click handler.
            ColorUtility.TryParseHtmlString("#E14632FF", out var pressColor);
            _button.onClick.AddListener(() =>
            {
                ColorAnswer(pressColor);
                // The answer is read at click time, so a pooled button that was given a new answer
                // reports the new one.
                _answerSelectedSignal.Fire(Answer);
            });
        }

        public void ColorAnswer(Color color, bool instant = false)
        {
            if (instant)
            {
                _button.image.color = color;
            }
            else
            {
                _button.image.DOColor(color, 0.5f);
            }
        }

        public class AnswerSelectedSignal : Zenject.Signal<string, AnswerSelectedSignal>
        {
            
        }
    }
}

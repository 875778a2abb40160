/*
 * Sets up the container for one answer button. Its selection signal is declared here and routed to
 * QuizQuestionPresenter.OnAnswerSelected with the answer string, and the button, the localized
 * text, the model and the presenter are bound for the presenter's use.
 */
using Lean.Localization;
using UnityEngine.UI;
using Zenject;

namespace _Main.Scripts.Quiz
{
    public class QuizAnswerInstaller : MonoInstaller
    {
        [UnityEngine.SerializeField]
        private Button _button;

        [UnityEngine.SerializeField]
        private LeanLocalizedTextMeshPro _display;

        public override void InstallBindings()
        {    
            Container.DeclareSignal<QuizAnswerPresenter.AnswerSelectedSignal>();
            Container.BindSignal<string, QuizAnswerPresenter.AnswerSelectedSignal>()
                .To<global::Quiz.QuizQuestion.QuizQuestionPresenter>(x => x.OnAnswerSelected).AsSingle();
            Container.BindInstance(_button);
            Container.BindInstance(_display);
            Container.Bind<QuizAnswerModel>().AsSingle();
            Container.Bind<IInitializable>().To<QuizAnswerPresenter>().AsSingle();
            // Uses the same concrete type with AsSingle as the IInitializable binding, so the
            // presenter injected elsewhere is the one that gets initialized.
            Container.Bind<QuizAnswerPresenter>().AsSingle();
        }
    }
}

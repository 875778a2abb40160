/*
 * Routes every QuizQuestionAnsweredStatusSignal, together with its Ref<bool> result, to
 * QuizAnswerListener.OnQuestionAnswered.
 */
using Zenject;

namespace Quiz.QuizQuestion.QuizManager
{
    public class QuizAnswerManagerInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.BindSignal<Misc.Ref<bool>,
                    QuizQuestionPresenter.QuizQuestionAnsweredStatusSignal>()
                .To((QuizAnswerListener x) => new System.Action<Misc.Ref<bool>>(x.OnQuestionAnswered)).AsSingle();
        }
    }
}

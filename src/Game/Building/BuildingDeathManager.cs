/*
 * Decides what happens when the building's health runs out. On the first death since the last
 * Reset, it waits half a second and then opens a quiz, passing 3. When the quiz reports back, it
 * fails the quest only if health is still zero or below. A death after the quiz has already been
 * shown fails the quest at once.
 */
using System;
using Game.Building.Interfaces;
using Misc;
using Quiz.QuizQuestion.QuizManager;
using UniRx;
using Zenject;
using static _Main.Scripts.Quests.DefendQuest;

namespace Game.Building
{
    public class BuildingDeathManager : IDeathMonitor, IHealthMonitor, IResetable
    {
        private readonly QuestCompletionSignal _questCompletionSignal;
        private readonly IQuizManager _quizManagerController;
        /// <summary>
        /// The latest health from OnHealthChange, read when the quiz callback runs.
        /// </summary>
        private int _health;

        [Inject]
        public BuildingDeathManager(QuestCompletionSignal questCompletionSignal,
                                    IQuizManager quizManagerController)
        {
            _questCompletionSignal = questCompletionSignal;
            _quizManagerController = quizManagerController;
        }

        public bool ShowedQuiz { get; set; }

        public void OnDeath(int currentHealthValue)
        {
            // ShowedQuiz limits the quiz to one second chance per Reset.
            if (ShowedQuiz)
            {
                _questCompletionSignal.Fire(false);
            }
            else
            {
                ShowedQuiz = true;
                Observable.Timer(TimeSpan.FromSeconds(0.5d))
                          .Subscribe(x =>
                          {
                              _quizManagerController.StartQuiz(3, () =>
                                                               {
                                                                   // Health is checked when the quiz finishes rather
                                                                   // than at the moment of death, so any health
                                                                   // regained in the meantime avoids the failure.
                                                                   if (_health <= 0)
                                                                   {
                                                                       _questCompletionSignal.Fire(false);
                                                                   }
                                                               });
                          });
            }
        }

        public void Reset()
        {
            // Clearing the flag lets the next death show the quiz again.
            ShowedQuiz = false;
        }

        public void OnHealthChange(int currentHealthValue, int previousValue)
        {
            _health = currentHealthValue;
        }
    }
}

/*
 * Reacts to quiz answers by adding health to the building when an answer is reported correct;
 * wrong answers do nothing here.
 */
using Game.Building;
using UnityEngine;
using Zenject;

namespace Quiz.QuizQuestion.QuizManager
{
    public class QuizAnswerListener
    {
        private readonly BuildingFacade _buildingFacade;

        [Inject]
        public QuizAnswerListener(BuildingFacade buildingFacade)
        {
            _buildingFacade = buildingFacade;
        }

        public void OnQuestionAnswered(Misc.Ref<bool> isCorrect)
        {
            if (isCorrect)
            {
                _buildingFacade.AddHealth();
            }
        }
    }
}

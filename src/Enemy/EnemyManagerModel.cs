/*
 * Holds the kill count as a reactive integer starting at 0. Replacing the property object leaves
 * existing subscribers on the old one.
 */
using UniRx;

namespace Enemy
{
    public class EnemyManagerModel
    {
        private ReactiveProperty<int> _numberOfKilledEnemies = new ReactiveProperty<int>(0);

        public ReactiveProperty<int> NumberOfKilledEnemies
        {
            get { return _numberOfKilledEnemies; }
            set { _numberOfKilledEnemies = value; }
        }
    }
}

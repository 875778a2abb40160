/*
 * Implements the fragments manager on top of an injected Explodable. Setting up generates
 * fragments only when none exist yet, then resets their positions, so later calls reuse the same
 * fragments.
 */
namespace Enemy.CigaretteEnemy
{
    public class ExplodableFragmentController : Interfaces.IFragmentsManager
    {
        private readonly Explodable _explodable;

        [Zenject.Inject]
        public ExplodableFragmentController(Explodable explodable)
        {
            _explodable = explodable;
        }

        public void SetupFragments()
        {
            if (_explodable.fragments.Count == 0)
            {
                _explodable.fragmentInEditor();
            }

            _explodable.ResetPositions();
        }
    }
}

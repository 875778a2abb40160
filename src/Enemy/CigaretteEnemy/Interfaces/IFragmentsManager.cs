/*
 * Contract with a single call, SetupFragments, that prepares fragments.
 */
namespace Enemy.CigaretteEnemy.Interfaces
{
    public interface IFragmentsManager
    {
        void SetupFragments();
    }
}

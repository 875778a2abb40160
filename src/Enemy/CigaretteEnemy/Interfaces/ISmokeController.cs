/*
 * Contract to switch smoke on or off with one boolean.
 */
namespace Enemy.CigaretteEnemy.Interfaces
{
    public interface ISmokeController
    {
        void EnableSmoke(bool enable);
    }
}

/*
 * Plain enemy facade whose pool only applies the base spawn reset.
 */
namespace Enemy.GoodEnemy
{
    public class BasicEnemyFacade : EnemyFacade
    {
        public class Pool : Pool<BasicEnemyFacade>
        {
        }
    }
}

/*
 * Quest that LevelStarter starts when a level begins and retries on restart.
 */
namespace _Main.Scripts.Quests
{
    public interface IBuildingDefendQuest
    {
        void StartQuest();
        void RetryQuest();
    }
}

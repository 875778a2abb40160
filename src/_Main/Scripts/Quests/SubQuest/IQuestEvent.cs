namespace _Main.Scripts.Quests.SubQuest
{
    public interface IQuestEvent
    {
        void Execute();
    }
}

namespace _Main.Scripts.Quests.SubQuest
{
    public interface ITimeEvent
    {
        float OccuranceTime { get; }
        bool Show { get; }
        void Execute();
    }
}

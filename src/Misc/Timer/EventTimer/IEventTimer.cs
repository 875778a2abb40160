using _Main.Scripts.Quests.SubQuest;

namespace Misc.Timer.EventTimer
{
    public interface IEventTimer
    {
        void Init(ITimeEvent[] events, float duration);
    }
}

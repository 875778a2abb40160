namespace Misc.Timer.EventTimer
{
    public interface IEventVisualizer
    {
        void OnEventAdded(float occuranceTime, float duration);
        void ClearEvents();
    }
}
